/*
 * Fills a rectangle with copies of the bg object, after destroying everything tagged Background.
 */
using UnityEngine;

public class Background : MonoBehaviour {
	public GameObject bg;
	Vector2 reps;
	Vector2 bgSize;
	Vector2 fillArea;
	public Rect fill;
	public bool fillOnStart;
	
	// Use this for initialization
	void Start () {
		if(fillOnStart) {
			fillRectangle(fill);	
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate () {
	}
	
	public void fillRectangle (Rect r) {
		ClearAllExisting();
		fillArea = r.size;
		bgSize = Math.V3to2(bg.renderer.bounds.size);
		// Rounds up so the rectangle is covered, for example 10 units with 3-unit tiles gives 4
		// tiles spanning 12.
		reps.x = Mathf.Ceil(fillArea.x/bgSize.x);
		reps.y = Mathf.Ceil(fillArea.y/bgSize.y);
		for(int i=0;i<reps.x;i++) {
			for(int j=0;j<reps.y;j++) {
				// Each tile's center is placed half a tile in from the rectangle's corner.
				Instantiate (bg, new Vector3(r.position.x+bgSize.x*(i+0.5f),r.position.y+bgSize.y*(j+0.5f),0f), Quaternion.identity);
			}
		}
	}
	
	void ClearAllExisting () {
		GameObject[] oldHorizontal;
		// Every object with this tag, including earlier tiles, is destroyed.
		oldHorizontal = GameObject.FindGameObjectsWithTag("Background");
		foreach(GameObject h in oldHorizontal){
  			Destroy(h);
		}
	}
}

/*
 * Shows a floating score. Setup writes the number, picks the original or shaded color at random,
 * places it and starts a one-second timer. After that, a positive score glides toward "ScoreText"
 * and is destroyed within 0.08 units of it. A zero or negative score is destroyed at once.
 */
using UnityEngine;

public class ScoreBox : MonoBehaviour {
	private float timer;
	private bool activated;
	private int scoreToDisplay;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {
		if(activated) {
			timer-=Time.deltaTime;
		}
		// Before Setup the timer is 0, which is not below 0, so an unset box waits.
		if(timer<0) {
			if(scoreToDisplay>0) {
				Vector3 target = GameObject.Find("ScoreText").GetComponent<MeshRenderer>().bounds.center;
				// Moving a fraction of the remaining gap each step slows the approach near the
				// target.
				transform.position = Vector3.Lerp(transform.position,target,Time.deltaTime*2);
				if((transform.position - target).magnitude < 0.08f) {
					Destroy(gameObject);
				}
			}
			else {
				Destroy(gameObject);
			}
		}
	}

	public void Setup(int s, Col c, Vector3 p){
		TextMesh textMesh = GetComponent<TextMesh>();
		textMesh.text = s.ToString();
		scoreToDisplay = s;
		if(Random.value<0.5f) {
			textMesh.color = ColorSelection.Col2ColorOriginal(c);
		}
		else {
			textMesh.color = ColorSelection.Col2ColorShade(c);
		}
		transform.position = p;
		timer = 1;
		activated = true;
	}
}

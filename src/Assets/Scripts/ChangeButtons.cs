/*
 * One second after Start, reads the saved total of games played. Only when that total is zero does
 * it rewire the menu: play switches to moveToggle, end-of-story points at menu (-5,-5),
 * end-of-tutorial loads a scene labelled "Play!", and deleteButton is destroyed.
 */
using UnityEngine;
using System.Collections;

public class ChangeButtons : MonoBehaviour {
	public GameObject playButton;
	public GameObject endstoryButton;
	public GameObject endtutorialButton;
	public GameObject deleteButton;
	// Use this for initialization
	void Start () {
		StartCoroutine("Switch");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate() {	
	}

	public void SwitchButtonContent() {
		playButton.GetComponent<Button>().action = buttonAction.moveToggle;
		endstoryButton.GetComponent<Button>().moveMenu = new Vector2(-5,-5);
		endtutorialButton.GetComponent<Button>().action = buttonAction.load;
		endtutorialButton.GetComponentInChildren<TextMesh>().text = "Play!";
		Destroy(deleteButton);
	}

	private IEnumerator Switch() {
		yield return new WaitForSeconds(1);
		int tgp = GameObject.Find("statsSAVELOAD").GetComponent<SaveLoad>().totGamesPlayed;
		if(tgp == 0) { SwitchButtonContent(); }
	}
}

/*
 * Shows the saved music and sound settings by fading one sprite of each V/X pair. The sprite
 * matching the current state is fully opaque and the other drops to alpha 0.2. It polls the static
 * SaveLoad flags every physics step, and Button also calls both methods right after changing a
 * setting.
 */
using UnityEngine;

public class OptionsInactive : MonoBehaviour {
	public GameObject musicV;
	public GameObject musicX;
	public GameObject soundV;
	public GameObject soundX;
	private Color tempColorV;
	private Color tempColorX;
	private float alpha = 0.2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {
		ColorMusic();
		ColorSound();
	}

	public void ColorMusic() {
		bool m = SaveLoad.music;
		// Colors are read first so that only alpha changes and each sprite keeps its tint.
		tempColorV = musicV.GetComponent<SpriteRenderer>().color;
		tempColorX = musicX.GetComponent<SpriteRenderer>().color;
		if(m) {
			tempColorV.a = 1;
			tempColorX.a = alpha;
		}
		else {
			tempColorV.a = alpha;
			tempColorX.a = 1;
		}
		musicV.GetComponent<SpriteRenderer>().color = tempColorV;
		musicX.GetComponent<SpriteRenderer>().color = tempColorX;
	}

	public void ColorSound() {
		bool s = SaveLoad.soundFx;
		tempColorV = soundV.GetComponent<SpriteRenderer>().color;
		tempColorX = soundX.GetComponent<SpriteRenderer>().color;
		if(s) {
			tempColorV.a = 1;
			tempColorX.a = alpha;
		}
		else {
			tempColorV.a = alpha;
			tempColorX.a = 1;
		}
		soundV.GetComponent<SpriteRenderer>().color = tempColorV;
		soundX.GetComponent<SpriteRenderer>().color = tempColorX;
	}
}

/*
 * Makes a clickable sprite behave as a menu button. A press darkens it and shows its "drip" child.
 * A release over it spawns a random splat and runs the action set in the inspector. Actions load
 * or reload scenes, toggle pause, move the camera between menus, or store calibration, music and
 * sound options through the SaveLoad object. The pressed flag links press and release, and
 * OnMouseExit clears it.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	public GameObject[] splatPrefab = new GameObject[5];
	public bool visualDrip = true;
	public bool visualSplat = true;
	public buttonAction action;
	public string scene;
	public Vector2 moveMenu;
	public bool toggleComic = false;
	public bool saveScore = false;
	public bool actionValue = false;
	private bool loadLock = false;
	private bool pressed = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate() {
	}

	void OnMouseOver(){
		// This runs every frame the cursor is over the collider. A held button also counts, so
		// dragging onto the button while holding it marks it pressed.
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)) {
			ButtonPressed();
		}
		if(Input.GetMouseButtonUp(0) && pressed) {
			ButtonAction();
			ButtonReleased();
		}
	}

	void OnMouseExit(){
	ButtonReleased();
	}

	void OnMouseUp(){
	}

	private void ButtonPressed() {
		pressed = true;
		if(visualDrip) {
			GetComponent<SpriteRenderer>().color = new Color(.8f,.8f,.8f);
			transform.Find("drip").renderer.enabled = true;
		}
	}

	private void ButtonReleased() {
		pressed = false;
		if(visualDrip) {
			GetComponent<SpriteRenderer>().color = Color.white;
			transform.Find("drip").renderer.enabled = false;
		}
	}

	private void ButtonAction() {
		if(visualSplat) {
			this.Splat();
		}
		// The case is matched on the enum member's name as a string. A renamed buttonAction member
		// would hit no case, and the click would only splat.
		switch(action.ToString()) {
			case "load":
				SendScore();
				LoadLevel(scene);
				break;
			case "pause":			
				Pause();
				break;
			case "move":			
				GameObject.Find("Camera").GetComponent<CameraManager>().MoveToMenu(Math.V2to3(moveMenu));
				break;
			case "moveToggle":
				GameObject.Find("Camera").GetComponent<CameraManager>().MoveToMenu(Math.V2to3(moveMenu));
				GameObject.Find("Camera").GetComponent<CameraManager>().ToggleSize(toggleComic);
				break;
			case "restart":
				SendScore();
				LoadLevel(Application.loadedLevelName);
				break;
			case "resetStats":
				ResetStats();
				LoadLevel(Application.loadedLevelName);
				break;
			case "calibrate":
				Calibrate();
				break;
			case "music":
				SetMusic(actionValue);
				break;
			case "soundFx":
				SetSound(actionValue);
				break;
		}
	}

	/// <summary>
	/// Pause state and time scale are reset before loading, so the next scene starts at normal
	/// speed. Once loadLock is set, later calls on this button skip the load.
	/// </summary>
	private void LoadLevel(string l) {
		GameManager.paused = false;
		Time.timeScale = 1;
		if(!loadLock) {
			loadLock = true; //una sola chiamata alla volta
			Application.LoadLevel(l);
		}
	}

	private void SendScore() {
		if(saveScore) {
			GameObject.Find("Manager").GetComponent<ScoreManager>().SendStatsOnGameover(GameManager.paintingNumber);
		}
	}

	/// <summary>
	/// Switches between slowed time at 0.1 scale and normal speed, keeping the static
	/// GameManager.paused flag in step with the Manager object.
	/// </summary>
	private void Pause() { //ferma il tempo
			if(!GameManager.paused) {
				Time.timeScale = 0.1f;
				GameManager.paused = true;
				GameObject.Find("Manager").GetComponent<GameManager>().Pause(true);
			}
			else {
				Time.timeScale = 1;
				GameManager.paused = false;
				GameObject.Find("Manager").GetComponent<GameManager>().Pause(false);
			}
	}

	private void Calibrate() {
		GameObject.Find("statsSAVELOAD").GetComponent<SaveLoad>().SetOptionsCalib(Input.acceleration.x);
		Debug.Log("Calibrated at: "+Input.acceleration.x);
	}

	private void ResetStats() {
		GameObject.Find("statsSAVELOAD").GetComponent<SaveLoad>().ResetStats();
	}

	/// <summary>
	/// The options display is recolored right after saving, so the change shows at once.
	/// </summary>
	private void SetMusic(bool b){
		GameObject.Find("statsSAVELOAD").GetComponent<SaveLoad>().SetOptionsMusic(b);
		GameObject.Find("Options").GetComponent<OptionsInactive>().ColorMusic();
	}

	private void SetSound(bool b){
		GameObject.Find("statsSAVELOAD").GetComponent<SaveLoad>().SetOptionsSound(b);
		GameObject.Find("Options").GetComponent<OptionsInactive>().ColorSound();
	}

	public void Splat() {
		// Integer Random.Range excludes the upper bound. The shape index is 0 to 4, matching the
		// five prefab slots, and color codes are 1 to 6, which map to Col.Y through Col.O.
		int splatShape = Random.Range(0,5);
		Vector3 splatPosition = transform.position;
		// Each offset is up to half the collider's size either way, so the splat lands within its
		// bounding box.
		splatPosition.x += (Random.value-.5f)*collider2D.bounds.size.x; //sposta di un po a caso casuale
		splatPosition.y += (Random.value-.5f)*collider2D.bounds.size.y; //sposta di un po a caso casuale
		Col splatColor = ColorSelection.Int2Col(Random.Range(1,7));
		GameObject splatInstance = Instantiate(splatPrefab[splatShape], splatPosition, Quaternion.identity) as GameObject;
		splatInstance.GetComponent<Splat>().SetSprite(splatColor, false);
	}
}

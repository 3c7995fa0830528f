/*
 * Drives an orthographic camera in two modes chosen by gameCamera. In game mode, FixedUpdate eases
 * a base position toward the centre of GameManager.playArea and slides it sideways by a tilt
 * offset from InputManager.accel, clamped so the view edge stays within the painting plus margin.
 * After GameOverCamera it instead eases position and size toward a view of every painting. In menu
 * mode it eases toward the point set by MoveToMenu, and Update eases the size between the start
 * size and comicOrthoSize as ToggleSize switches.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

	// INSPECTOR VARIABLES
	public float cameraSpeed = 0.3f;
	public float margin = 0.1f;
	public bool gameCamera;
	private Vector3 camerapos0 = new Vector3(-5,5,-10);
	private Vector3 menuPos;

	public float unitInVertical = 10;
	public float comicOrthoSize = 3;
	public static float pixelToUnitRatio;

	private float accelOffset;
	private float ratio;
	private bool gameover;
	private Vector3 gameOverPosition;
	private float gameoverOrthoSize;
	private float exOrthoSize;
	private bool focusOnComic;

	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Pixels per world unit so that unitInVertical plus one margin above and one below fill
		// the screen height, e.g. 1000 pixels with 10 and 0.1 gives 1000/10.2 ≈ 98.04.
		pixelToUnitRatio = 1f*Screen.height/(unitInVertical+2*margin);
		camera.orthographicSize = Screen.height/2/pixelToUnitRatio;
		// Resting size that menu mode returns to and that the game-over zoom scale is measured
		// against.
		exOrthoSize = camera.orthographicSize;
		if (!gameCamera){
			MoveToMenu(new Vector3(5, 5, 0));
		}
		// The saved tilt speed option adds half its value to the inspector speed.
		cameraSpeed += (SaveLoad.accelSpeed/2);
	}
	
	// Update is called once per frame
	void Update () {
		if (!gameCamera){
			if (focusOnComic){
				camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, comicOrthoSize, Time.deltaTime*1f);
				// In comic focus the raw device tilt, not the calibrated InputManager.accel, pans
				// the view, limited to one unit either way.
				accelOffset += Input.acceleration.x*cameraSpeed;
				accelOffset = Mathf.Clamp(accelOffset, -1, 1);
				Debug.Log("focus"+accelOffset);
			}
			else{
				camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, exOrthoSize, Time.deltaTime*1f);
				accelOffset = 0;
			}
		}
	}
	
	void FixedUpdate () {
		if (gameCamera){
			if (!gameover){
				// mark is half the visible width; difference is how far the view can slide before
				// its edge passes the painting's half-width of 5 plus margin, e.g. size 5.1 at
				// aspect 0.6 gives 3.06 and 2.04. A view wider than the painting disables panning.
				float mark = camera.orthographicSize*camera.aspect;
				float difference = (5+margin-mark);
				accelOffset += InputManager.accel.x*cameraSpeed;
				if (difference > 0){
					accelOffset = Mathf.Clamp(accelOffset, -difference, difference);
				}
				else{
					accelOffset = 0f;
				}
				Vector3 playAreaPos = Math.V2to3(GameManager.playArea.center);
				playAreaPos.z = -10;
				camerapos0 = Vector3.Lerp(camerapos0, playAreaPos, Time.deltaTime*3f);
				// The pan offset and a half-unit upward shift are added on top each step, never
				// stored in camerapos0.
				transform.position = camerapos0+Vector3.right*accelOffset+Vector3.up*0.5f;
			}
			else{
				transform.position = Vector3.Lerp(transform.position, gameOverPosition, Time.deltaTime*1f);
				camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, gameoverOrthoSize, Time.deltaTime*1f);
				// Scaling the camera's transform with the zoom ratio makes anything parented to it
				// grow as the view widens.
				camera.transform.localScale = Vector3.one*camera.orthographicSize/exOrthoSize;
			}
		}
		else{
			camerapos0 = Vector3.Lerp(camerapos0, menuPos, Time.deltaTime*3f);
			float homingDistance = (camerapos0-menuPos).magnitude;
			// Snaps exactly onto the menu point within 0.001 units, except in comic focus where
			// the pan offset must still apply.
			if (homingDistance < 0.001f && !focusOnComic){
				transform.position = menuPos;
			}
			else{
				transform.position = camerapos0+Vector3.right*accelOffset;
			}
		}
	}

	public void MoveToMenu(Vector3 mp){
		menuPos = mp;
		menuPos.z = -10;
	}

	public void ToggleSize(bool comic){
		focusOnComic = comic;
		accelOffset = 0;
	}

	/// <summary>
	/// n is the grid side (GameManager passes ceil(sqrt(p))); if p ≤ n*n-n one row or column is
	/// empty and one axis shrinks by one, chosen by n's parity. E.g. n=3, p=5 gives area (2,3),
	/// centred at (10,15).
	/// </summary>
	public void GameOverCamera(int n, int p){
		Vector2 area = new Vector2(n, n);
		if (p <= n*n-n){
			if (n%2==0){
				area.y -= 1;
			}
			else{
				area.x -= 1;
			}
		}
		gameover = true;
		gameOverPosition = Math.V2to3(area/2*10);
		gameOverPosition.z = -10;
		float ratioH = 1f*Screen.width/((10+2*margin)*area.x);
		float ratioV = 1f*Screen.height/((10+2*margin)*area.y);
		// The smaller pixels-per-unit fit wins so the block plus margins fits both ways; the ortho
		// size is converted back from it.
		float ratio = Mathf.Min(ratioH, ratioV);
		gameoverOrthoSize = Screen.height/2/ratio;
	}

	void OnDrawGizmos () {
		float height = Camera.main.orthographicSize * 2.0f;
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(transform.position, new Vector3(height * camera.aspect, height, 0));
	}
}

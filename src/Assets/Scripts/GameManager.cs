/*
 * Runs the round. Each level places a new 10 by 10 painting at the next tile of a growing grid,
 * generates its areas and sets a countdown from their surface. FixedUpdate counts the timer down
 * and calls GameOver at zero. Once every non-white area reports done, ChangeLevel shows a banner
 * for two seconds and builds the next painting. Start resets the static playArea, paintingNumber,
 * paused and gameover that other scripts read.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	public static Rect playArea = new Rect(0, 0, 10, 10);
	public static int paintingNumber = 0;
	private float aR;
	private Vector2[] C = new Vector2[6];

	public static bool paused = false;
	public static bool gameover = false;
	public GameObject gameoverEmpty;
	public GameObject pauseEmpty;
	public GameObject changelevelEmpty;

	public float gameTimer;

	// Use this for initialization
	void Start () {
		paused = false;
		gameover = false;
		playArea = new Rect(0, 0, 10, 10);
		paintingNumber = 0;
		Splat.spriteNumberLayer = 0;
		CreateLevel();
	}
	
	// Update is called once per frame
	void Update () {
		// R makes one level per press, while holding T makes one every frame.
		if(Input.GetKeyDown(KeyCode.R) || Input.GetKey(KeyCode.T)){
			CreateLevel();
		}
		if(Input.GetKeyDown(KeyCode.G)){
			GameOver();
		}
	}

	void FixedUpdate () {
		CheckForChange();
		gameTimer -= Time.deltaTime;
		if (gameTimer < 0 && !gameover){
			GameOver();
		}
	}

	void CreateLevel(){
		// Incremented first, so the first level is painting 1.
		paintingNumber++;
		playArea.position = selectLocation(paintingNumber);
		aR = Random.Range(1.5f, 7.5f);
		C = Math.Float2Vector2(GetComponent<LevelCreator>().ChoseColorParameters(paintingNumber));
		// Generare il lavoro!
		GetComponent<PaintingManager>().GeneratePainting(playArea.position, Vector2.one*10, 0, aR, C);
		// Generazione del timer
		GameObject[] areas = GameObject.FindGameObjectsWithTag("Area");
		// Only non-white areas count, so white areas add no time.
		int surf = 0;
		for (int i = 0; i < areas.Length; i++){
			if (areas[i].GetComponent<Area>().areaColor != Col.W){
				surf += areas[i].GetComponent<Area>().getSurface();
			}
		}
		float spT = GetComponent<SpawnManager>().SpawnTime(paintingNumber);
		// Half of surface times the per-painting spawn time, e.g. 40 and 1.5 give 30 seconds;
		// ScoreManager measures completion against it.
		gameTimer = surf*spT*0.5f;
		GetComponent<ScoreManager>().gameTimerTot = gameTimer;
	}

	public void IncreaseTimer(int surf){
		float spT = GetComponent<SpawnManager>().SpawnTime(paintingNumber);
		gameTimer += surf*spT*0.5f;
	}

	void CheckForChange(){
		bool change = true;
		GameObject[] areas = GameObject.FindGameObjectsWithTag("Area");
		foreach (GameObject area in areas){
			// With no non-white areas, change stays true.
			if (!area.GetComponent<Area>().areaDone && area.GetComponent<Area>().areaColor != Col.W){
				change = false;
			}
		}
		if (change){
			StartCoroutine("ChangeLevel");
		}
	}

	IEnumerator ChangeLevel(){
		changelevelEmpty.SetActive(true);
		changelevelEmpty.GetComponentInChildren<TextMesh>().text = ("painting "+paintingNumber+" done!");
		yield return new WaitForSeconds(2);
		CreateLevel();
		changelevelEmpty.SetActive(false);
		StopCoroutine("ChangeLevel");
	}

	Vector2 selectLocation(int n){
		// h > l exactly when n-1 is a perfect square, so n starts a new ring of the grid (n = 1,
		// 2, 5, 10...).
		int h = Mathf.CeilToInt(Mathf.Sqrt(n));
		int l = Mathf.CeilToInt(Mathf.Sqrt((n-1)));
		// First create all the chessboard tiles needed
		if (h > l){
			int b = h+1;
			Rect VerticalRectangle = new Rect(-1*10, -1*10*b, 10*(b+1), 20*b);
			GetComponent<Background>().fillRectangle(VerticalRectangle);
		}	

		// num is the offset from tile h*h-h+1: negative steps down one axis, positive along the
		// other, and odd h swaps axes. E.g. n=5: h=3, num=-2, (3,1) swapped to (1,3), world
		// (0,20).
		int num = n-(h*h-h+1);
		Vector2 pos = Vector2.one*h;
		if (num>0){
			pos.x -= num;
		}
		else{
			pos.y += num;
		}
		if (h%2==1){
			float a = pos.x;
			pos.x = pos.y;
			pos.y = a;
		}
		// Converts 1-based grid indices to the corner of a 10-unit tile.
		pos=(pos-Vector2.one)*10;		
		return pos;
	}

	public void GameOver(){
		gameover = true;
		// Grid side the camera uses to frame every painting.
		int size = Mathf.CeilToInt(Mathf.Sqrt(paintingNumber));
		GameObject.Find("Camera").GetComponent<CameraManager>().GameOverCamera(size, paintingNumber);
		gameoverEmpty.SetActive(true);
		GetComponent<ScoreManager>().SendStatsOnGameover(paintingNumber);
	}

	public void Pause(bool b){
		paused = b;
		pauseEmpty.SetActive(b);
		if (b) {
			GetComponent<ScoreManager>().SendStatsOnPause();
		}
	}
}

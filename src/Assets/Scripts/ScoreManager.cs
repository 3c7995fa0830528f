/*
 * Holds the round's score, error count and kill and area stats in static fields that other scripts
 * update. FixedUpdate turns GameManager's remaining timer into completion, a 0 to 100 share of
 * gameTimerTot, and adds up play time. At game over or pause it passes score and stats to SaveLoad
 * on the same object.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
	public static int score;
	public static float completion;
	public static int errors;
	public GameObject errorPrefab;

	// Stats
	public static int tap;
	public static int tk;
	/// <summary>
	/// Seconds played this round, counted in FixedUpdate.
	/// </summary>
	private float pt;

	public float gameTimerTot;
	public float percentToFull = 0.7f;
	public static float scoreMultiplier = 5;
	// Use this for initialization
	void Start () {
		score = 0;
		completion = 0;
		errors = 0;
		tap = 0;
		tk = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate () {
		RecalculateTimer();
		pt += Time.deltaTime;
	}

	void RecalculateTimer () {
		float timer = GetComponent<GameManager>().gameTimer;
		// Completion percentage
		completion = Mathf.Min(Mathf.Max(100*timer/gameTimerTot,0),100);
	}

	public int InformeScore(int right, int wrong){
		// right times one plus the right share, times the multiplier, e.g. 8 right, 2 wrong:
		// 8*(1+0.8)*5 = 72.
		int increase = Mathf.RoundToInt(right*(1+(float)right/Mathf.Max(right+wrong,1))*scoreMultiplier); 
		score += increase;
		return increase;
	}

	public void IncreaseErrors (int i) {
		errors += i;
		// Errors stay within 0 to 3.
		if (errors > 3) {
			errors = 3;
		}
		if (errors < 0) {
			errors = 0;
		}
	}

	public void ResetErrors () {
		errors = 0;
	}

	public void DisplayError(Vector3 pos){
		GameObject errorInstance = Object.Instantiate(errorPrefab, pos, Quaternion.identity) as GameObject;
		// Random quarter turn: 0, 90, 180 or 270 degrees.
		errorInstance.transform.localRotation = Quaternion.Euler(new Vector3(0,0,Random.Range(0,4)*90));
	}

	public void SendStatsOnGameover(int p){
		// Play time is truncated to whole seconds.
		GetComponent<SaveLoad>().IncreaseOnGameover(score, p, tap, tk, (int)pt);
	}

	public void SendStatsOnPause(){
		GetComponent<SaveLoad>().UpdateOnPause(score);
	}
}

/*
 * Keeps lifetime stats and options in PlayerPrefs. Start loads them and OnDestroy saves them; each
 * setter and IncreaseOnGameover also save at once, and each save refreshes the TextMesh stats when
 * displayStats is set. music, soundFx, accelSpeed and accelCalib are static so CameraManager and
 * InputManager read the loaded values directly. averageScore and averageTimeSplat are not stored
 * but derived from the totals.
 */
using UnityEngine;

public class SaveLoad : MonoBehaviour {
	
	public int highScore;
	public int highPaintingReached;
	public int totGamesPlayed;
	public int totAreasPainted;
	// number of areas painted
	public int totScore;
	public float averageScore;
	public int totKills;
	// animals killed
	public int playTime;
	// in seconds
	public float averageTimeSplat;

	public static bool music = true;
	public static bool soundFx = true;
	public static float accelSpeed;
	public static float accelCalib;

	public bool displayStats;

	void Start () {
		Load();
		if (displayStats) {
			UpdateText();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate () {
	}

	void OnDestroy () {
		//See ya later..
		Save();
	}


	void Save () {
		PlayerPrefs.SetInt("highScore", highScore);
		PlayerPrefs.SetInt("highPaintingReached", highPaintingReached);
		PlayerPrefs.SetInt("totGamesPlayed", totGamesPlayed);
		PlayerPrefs.SetInt("totAreasPainted", totAreasPainted);
		PlayerPrefs.SetInt("totScore", totScore);
		PlayerPrefs.SetInt("totKills", totKills);
		PlayerPrefs.SetInt("playTime", playTime);
		// PlayerPrefs has no bool type, so flags go through Math.Bool2Int.
		PlayerPrefs.SetInt("music", Math.Bool2Int(music));
		PlayerPrefs.SetInt("soundFx", Math.Bool2Int(soundFx));

		PlayerPrefs.SetFloat("accelSpeed", accelSpeed);
		PlayerPrefs.SetFloat("accelCalib", accelCalib);
		//Refresh infos
		if (displayStats) {
			UpdateText();
		}
	}

	void Load () {
		highScore = PlayerPrefs.GetInt("highScore", 0);
		highPaintingReached = PlayerPrefs.GetInt("highPaintingReached", 0);
		totGamesPlayed = PlayerPrefs.GetInt("totGamesPlayed", 0);
		totAreasPainted = PlayerPrefs.GetInt("totAreasPainted", 0);
		totScore = PlayerPrefs.GetInt("totScore", 0);
		// Dividing by at least one keeps the average zero before any game, e.g. 950 over 4 games
		// rounds 237.5 to 238.
		averageScore = Mathf.Round(1f*totScore/Mathf.Max(totGamesPlayed,1));
		totKills = PlayerPrefs.GetInt("totKills", 0);
		playTime = PlayerPrefs.GetInt("playTime", 0);
		// Seconds of play per kill; zero kills gives zero instead of dividing by zero.
		if (totKills != 0) {
			averageTimeSplat = 1f*playTime/totKills;
		}
		else {averageTimeSplat = 0;}
		// Missing keys default to music and sound on, zero speed and zero calibration.
		music = Math.Int2Bool(PlayerPrefs.GetInt("music", 1));
		soundFx = Math.Int2Bool(PlayerPrefs.GetInt("soundFx", 1));
		accelSpeed = PlayerPrefs.GetFloat("accelSpeed", 0);
		accelCalib = PlayerPrefs.GetFloat("accelCalib", 0);
	}

	// Call when the game is over to send Infos to Save
	public void IncreaseOnGameover(int s, int p, int tap, int tk, int pt){
		// s is score, p painting reached, tap areas painted, tk kills, pt seconds played; the
		// bests keep the maximum and the totals add.
		if (s > highScore){
			highScore = s;
		}
		if (p > highPaintingReached){
			highPaintingReached = p;
		}
		totGamesPlayed += 1;
		totAreasPainted += tap;
		totScore += s;
		averageScore = Mathf.Round(1f*totScore/Mathf.Max(totGamesPlayed,1));
		totKills += tk;
		playTime += pt;
		if (totKills != 0) {
			averageTimeSplat = 1f*playTime/totKills;
		}
		else {averageTimeSplat = 0;}
		Save();
		GameObject bs = GameObject.Find("BigSquare");
		// The result panel is updated only if a BigSquare object exists.
		if (bs) bs.GetComponent<Writing>().SetRecord(s.ToString(), highScore.ToString());
	}
	
	public void UpdateOnPause(int s){
		// Looks up BigSquarePause by name without a presence check, so it must exist when pausing.
		GameObject.Find("BigSquarePause").GetComponent<Writing>().SetRecord(s.ToString(), highScore.ToString());
	}
	
	public void SetOptionsMusic (bool m) {
		music = m;
		Save();
	}

	public void SetOptionsSound (bool fx) {
		soundFx = fx;
		Save();
	}

	public void SetOptionsSpeed (float aS) {
		accelSpeed = aS;
		Save();
	}

	public void SetOptionsCalib (float aC) {
		accelCalib = aC;
		Save();
	}

	/// <summary>
	/// Also restores default options, then saves so the cleared values replace the stored ones.
	/// </summary>
	public void ResetStats () {
		highScore = 0;
		highPaintingReached = 0;
		totGamesPlayed = 0;
		totAreasPainted = 0;
		totScore = 0;
		averageScore = 0;
		totKills = 0;
		playTime = 0;
		averageTimeSplat = 0;
		music = true;
		soundFx = true;
		accelSpeed = 0;
		accelCalib = 0;
		Save();
	}

	string Stats () {
		int pT = playTime;
		// Splits seconds into h:m:s, e.g. 3725 gives 01:02:05.
		int h = (pT-pT%3600)/3600;
		pT -= h*3600;
		int m = (pT-pT%60)/60;
		pT -= m*60;
		int s = pT;
		string gt = "";
		gt += h.ToString("00")+":"+m.ToString("00")+":"+s.ToString("00");
		string line = "";
		// One value per line, with blank lines separating three groups.
		line += highScore+"\n"+highPaintingReached+"\n\n"+totGamesPlayed+"\n"+totAreasPainted+"\n"+averageScore
			+"\n\n"+totKills+"\n"+gt+"\n"+averageTimeSplat.ToString("F1")+" seconds";
		return (line);
	}

	void UpdateText () {
		// Requires a TextMesh on the same object.
		TextMesh tm = GetComponent<TextMesh> ();
		tm.text = Stats();
	}
}

/*
 * Keeps one HUD element in step with ScoreManager every frame, with its role set by the type
 * field. The score type shows the score as text. The bar type scales x by completion/100. The
 * errors type darkens one of three marks per error and calls GameManager.GameOver once errors
 * reaches three or more. The record type only reacts to SetRecord.
 */
using UnityEngine;

public enum Type {score, errors, bar, record}; //Definizione del tipo enum

public class Writing : MonoBehaviour {

	public  Type        type;

	private Vector3     barScale = new Vector3(1, 1, 1);

	private SpriteRenderer x1;
	private SpriteRenderer x2;
	private SpriteRenderer x3;
	
	private Color blackTrans = Color.black;

	private TextMesh textMesh;

	private bool gameoverCalled = false;



	// Use this for initialization
	void Start () {
		if (type == Type.score) {
			textMesh = GetComponent<TextMesh>();
		}
		else if (type == Type.errors) {
			x1 = GameObject.Find("X1").GetComponent<SpriteRenderer>();
			x2 = GameObject.Find("X2").GetComponent<SpriteRenderer>();
			x3 = GameObject.Find("X3").GetComponent<SpriteRenderer>();
			// Only the alpha changes, so unlit marks stay black at 10% opacity.
			blackTrans.a = 0.1f;
		}
	}

	void Update () {
		if (type == Type.score) {
			textMesh.text = ScoreManager.score.ToString();
		}
		else if (type == Type.bar) {
			// Completion is read as a percentage, so 75 gives an x scale of 0.75.
			barScale.x = ScoreManager.completion / 100.0f;
			transform.localScale = barScale;
		}
		else if (type == Type.errors) {
			switch (ScoreManager.errors)
			{
				case 0:
					x1.color = blackTrans;
					x2.color = blackTrans;
					x3.color = blackTrans;
					break;
				case 1:
					x1.color = Color.black;
					x2.color = blackTrans;
					x3.color = blackTrans;
					break;
				case 2:
					x1.color = Color.black;
					x2.color = Color.black;
					x3.color = blackTrans;
					break;
				default:
					x1.color = Color.black;
					x2.color = Color.black;
					x3.color = Color.black;
					// The flag limits GameOver to a single call while errors stays at three or
					// more across frames.
					if (!gameoverCalled) {
						GameObject.Find("Manager").GetComponent<GameManager>().GameOver();
						gameoverCalled = true;
					}
					break;
			}
		}
	}

	void FixedUpdate() {}
	
	public void SetRecord(string s, string r) {
		if (type == Type.record) {
			TextMesh Ts = GameObject.Find("n_score").GetComponent<TextMesh>();
			TextMesh Tr = GameObject.Find("n_record").GetComponent<TextMesh>();
			Ts.text = s;
			Tr.text = r;
		}
	}
}

using UnityEngine;

/// <summary>
/// Only stores screenSize; the per-frame methods do no work.
/// </summary>
public class Data : MonoBehaviour {

	public Vector2 screenSize = new Vector2(6, 10);
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate () {
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.grey;
		Gizmos.color = Color.cyan;
	}

}

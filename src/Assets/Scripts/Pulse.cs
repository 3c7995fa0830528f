using UnityEngine;

public class Pulse : MonoBehaviour {
	private float startSize;
	public float pulseRate = 1;
	public float pulseSize = 1;
	// Use this for initialization
	void Start () {
		startSize = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {
		// (sin+1)/2 spans 0 to 1, so the uniform scale swings between startSize and
		// startSize+pulseSize.
		transform.localScale = Vector3.one * (startSize + (Mathf.Sin(Time.time*pulseRate)+1)/2 * pulseSize);
	}
}

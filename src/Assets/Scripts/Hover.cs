/*
 * Animates the object around its Start pose each physics step. loc bobs it vertically, rot wobbles
 * its z angle, and sca and scaX pulse its scale, each by sin(Time.time*s)*h. lin grows x scale as
 * a repeating sawtooth.
 */
using UnityEngine;

public class Hover : MonoBehaviour {
	public bool loc;
	public bool rot;
	public bool sca;
	public bool scaX;
	public bool lin;
	public float s = 6;
	public float h = 0.4f;
	private float y;
	private Vector3 t0;
	private Vector3 r0;
	private Vector3 s0;
	// Use this for initialization
	void Start () {
		t0 = transform.position;
		r0 = transform.localRotation.eulerAngles;
		s0 = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {
		if(loc) {
			transform.position = t0 + Vector3.up*Mathf.Sin (Time.time*s)*h;
		}
		if(rot) {
			transform.localRotation = Quaternion.Euler(r0 + Vector3.forward*Mathf.Sin (Time.time*s)*h);
		}
		// Every scale mode writes localScale from s0, so if several are on, the last one enabled
		// wins.
		if(sca) {
			transform.localScale = s0 + Vector3.up*Mathf.Sin (Time.time*s)*h;
		}
		if(scaX) {
			transform.localScale = s0 + Vector3.right*Mathf.Sin (Time.time*s)*h;
		}
		if(lin) {
			// y falls at s per second and gains h when negative. With s=6 and h=0.4 the cycle
			// repeats about every 0.067 s.
			y-=Time.deltaTime*s;
			if(y<0) {y+=h;}
			transform.localScale = s0 + Vector3.right*y;
		}
	}
}

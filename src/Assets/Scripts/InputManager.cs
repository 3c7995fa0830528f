/*
 * Turns up to two touches into taps and drags on creatures, and reads calibrated tilt. A touch
 * beginning on a Creature-tagged collider is tracked per slot; once it moves over maxTapMovement
 * pixels or lasts over maxTapTime it becomes a pan, dragging the creature each frame to the
 * finger's point on the z=0 plane plus the grab offset. A touch that ends sooner splats the
 * creature. The static accel, read by CameraManager, holds tilt relative to calibration over
 * maxTilt, clamped to [-1, 1].
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	private Touch[] t = new Touch[2];
	private Ray[] inputRay = new Ray[2];
	private RaycastHit2D[] hit = new RaycastHit2D[2];
	private GameObject[] pointer = {null, null};
	private Vector3[] offset = new Vector3[2];
	private float[] distance = new float[2];
	private Plane plane;
	private Vector3[] intersection = new Vector3[2];
	private float[] timer = new float[2];
	public bool[] tapFailed = {false, false};
	public bool[] panRecognized = {false, false};
	private Vector2[] movement = new Vector2[2];
	public float maxTapMovement = 50;
	public float maxTapTime = 0.5f;
	public Vector2 calibration;
	
	public static Vector2 accel = Vector2.zero;
	public float maxTilt = 0.4f;
	
	void Start () {
		accel = Vector2.zero;
		plane = new Plane (Vector3.back, Vector3.zero);
		calibration.x = SaveLoad.accelCalib;
	}
	
	// Update is called once per frame
	void Update () {
		// Slots follow touch order in Input.touches, not finger id.
		int tapN = Mathf.Min(Input.touchCount, 2);
		for (int i = 0; i<tapN; i++){
			t[i] = Input.touches[i];
			if (t[i].phase == TouchPhase.Began){
				inputRay[i] = Camera.main.ScreenPointToRay(t[i].position);
				hit[i] = Physics2D.GetRayIntersection(inputRay[i]);
				// A touch starting off a creature leaves the pointer null, so later phases ignore
				// it.
				if (hit[i] != false && hit[i].collider.gameObject != null){
					if (hit[i].collider.gameObject.tag == "Creature"){
						pointer[i] = hit[i].collider.gameObject;
						// Grab offset keeps the creature from jumping its centre to the finger.
						offset[i] = pointer[i].transform.position - Math.V2to3(hit[i].point);
						timer[i] = 0;
						movement[i] = Vector3.zero;
						tapFailed[i] = false;
						panRecognized[i] = false;
					}
				}
			}
			if (t[i].phase == TouchPhase.Moved || t[i].phase == TouchPhase.Stationary){
				if (pointer[i] != null){
					movement[i] += t[i].deltaPosition;
					timer[i] += Time.deltaTime;
					// Are we dragging or are we tapping?
					if (movement[i].magnitude > maxTapMovement || timer[i] > maxTapTime){
						// Set once; the pan stays recognized until the touch ends.
						if (!panRecognized[i]){
							tapFailed[i] =true;
							panRecognized[i] = true;
						}
					}
					if (panRecognized[i]){
						inputRay[i] = Camera.main.ScreenPointToRay(t[i].position);
						// The distance along the ray to the plane gives the world point under the
						// finger.
						plane.Raycast(inputRay[i], out distance[i]);
						intersection[i] = inputRay[i].origin + inputRay[i].direction.normalized * distance[i];
						pointer[i].GetComponent<Creature>().Drag(intersection[i] + offset[i]);
					}
				}
			}
			if (t[i].phase == TouchPhase.Ended || t[i].phase == TouchPhase.Canceled){
				if ((!tapFailed[i]) && (pointer[i] != null)){
					pointer[i].GetComponent<Creature>().Splat();
				}
				pointer[i] = null;
				tapFailed[i] = true;
				panRecognized[i] = false;
			}
		}
		//INPUT DI ACCELEROMETRO
		accel.x = Mathf.Clamp((Input.acceleration.x-calibration.x)/maxTilt, -1, 1);
		accel.y = Mathf.Clamp((Input.acceleration.y-calibration.y)/maxTilt, -1, 1);
	}
	
	void FixedUpdate () {
	}
	void OnDrawGizmos(){
	}
	void SwitchValues () {
	}
}

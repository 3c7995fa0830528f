/*
 * Moves the object from its start position by the camera's offset from focus, times -0.2 and
 * parallaxDistance, capped at length 1, so it drifts against the camera. For example, a camera at
 * (5,0,0), focus at the origin and distance 0.5 give (-0.5,0,0).
 */
using UnityEngine;

public class Parallax : MonoBehaviour {
	public float parallaxDistance = 0.5f;
	private float parallaxConstant = -0.2f;
	private GameObject Ccamera;
	private Vector3 cameraPosition;
	private Vector3 startCamera;
	private Vector3 startParallax;
	private Vector3 parallaxPosition;
	public Vector3 focus;
	// Use this for initialization
	void Start () {
		Ccamera = GameObject.Find ("Camera");
		startCamera = Ccamera.transform.position;
		startParallax = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {
		cameraPosition = Ccamera.transform.position;
		parallaxPosition = transform.position;
		parallaxPosition = (cameraPosition-focus)*parallaxConstant*parallaxDistance;
		parallaxPosition = Vector3.ClampMagnitude(parallaxPosition, 1);
		transform.position = startParallax + parallaxPosition;
	}
}

/*
 * Lets the player drag this object sideways to set the speed option. A mouse press on it records
 * the press pixel and the current position, drags turn the pixel delta into units, and FixedUpdate
 * moves the object that far from its start, clamped to plus or minus maxSlide. On release, the
 * offset divided by twice maxSlide goes to SaveLoad, so the value ranges from -0.5 to 0.5.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
	
	private Vector2 mouseStartPosPix;
	private Vector2 mousePosPix;
	private Vector3 positionDifferenceUnit;
	private bool sliderMoving;
	private Vector3 p0, p1;
	private float movement;
	private float percent;
	
	public float maxSlide = 1f;
	
	// Use this for initialization
	void Start () {
		p0 = transform.position;
		// This reverses the release formula, so a stored value puts the slider back at its saved
		// offset.
		transform.position = p0 + Vector3.right * SaveLoad.accelSpeed * 2 * maxSlide;
	}
		
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate() {
		if (sliderMoving) {
			movement = p1.x + positionDifferenceUnit.x - p0.x;
			movement = Mathf.Clamp(movement, -maxSlide, maxSlide);
			transform.position = p0 + Vector3.right * movement;
		}
	}
	
	void OnMouseOver() {
		if (Input.GetMouseButtonDown(0)) {
			mouseStartPosPix = Math.V3to2(Input.mousePosition);
			mousePosPix = mouseStartPosPix;
			sliderMoving = true;
			p1 = transform.position;
		}
		else if (Input.GetMouseButton(0) && sliderMoving) {
			
		}
		else if (Input.GetMouseButtonUp(0) && sliderMoving) {
			
		}
	}
	
	void OnMouseDrag() {
		if (sliderMoving) {
			mousePosPix = Math.V3to2(Input.mousePosition);
			positionDifferenceUnit = Math.V2to3((mousePosPix - mouseStartPosPix) / CameraManager.pixelToUnitRatio);
		}
	}
	
	void OnMouseUp() {
		if (sliderMoving) {
			sliderMoving = false;
			percent = movement / (2 * maxSlide);
			Debug.Log(percent + "%");
			GameObject.Find("statsSAVELOAD").GetComponent<SaveLoad>().SetOptionsSpeed(percent);
		}
	}
	
	void OnMouseExit() {
		
	}
}

/*
 * Moves a hovering creature by Animator state. It wanders and is kept inside the play area, or
 * pushed outward when flyInside is off. The stun state halts it for a random time and then clears
 * Stun. After the forces are applied, a sine hover offset is added in the movement, stun and idle
 * states.
 */
using UnityEngine;

public class inkW : Steering {
	float timer;
	bool stunned;
	Animator anim;
	
	public float walkV = 1f;//movimento normale
	public Vector3 walkParam = new Vector3(0.5f,1f,0.1f);
	public float keepInForce = 5f;
	public float hoverS = 1f;
	public float hoverH = 1f;
	public bool flyInside = true;
	public float minTimer = 1f;
	public float maxTimer = 5f;
	
	int W_movement = Animator.StringToHash("Base Layer.W_movement");
	int W_stun = Animator.StringToHash("Base Layer.W_stun");
	int W_idle = Animator.StringToHash("Base Layer.W_idle");

	
	// Use this for initialization
	void Start () {
		P = transform.position;
		anim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
		int currentS = anim.GetCurrentAnimatorStateInfo(0).nameHash;

		if(currentS == W_movement) {
			F = wander(walkParam.x, walkParam.y, walkParam.z);
			// Flipping the sign of keepInForce turns the pull back inside into a push outside.
			if(flyInside) keepInForce = Mathf.Abs(keepInForce);
			else keepInForce = -Mathf.Abs(keepInForce);
			F -= Math.eccedingBox(GameManager.playArea, P+F)*keepInForce;
			maxV = walkV;
		}
		
		else if (currentS == W_stun) {
			// The first stun frame sets Stun and draws a duration of 1 to 5 seconds; the stunned
			// flag prevents drawing a new one.
			if(!stunned) {
				anim.SetBool("Stun", true);//entra nello stato di stun
				stunned = true;
				timer = Random.Range(minTimer,maxTimer);
			}
			timer -= Time.deltaTime;
			if (V.magnitude > 0.001f) {
				F = -10f*V;
			}
			else {
				F = Vector3.zero;
			}
			// Clearing Stun lets the Animator leave the state, and resetting the flag lets a later
			// stun draw a new duration.
			if(timer < 0) {
				anim.SetBool("Stun",false);
				stunned = false;
			}
		}
		
		else {
			if (V.magnitude > 0.001f) {
				F = -10f*V;
			}
			else {
				F = Vector3.zero;
			}
		}
		
		applyForces();
		EnsureZeroOverlap();
		transform.rotation = Quaternion.identity;
		
		// The offset is added to the position each frame rather than set, so the displacement is a
		// running sum of these sine values.
		if(currentS == W_movement || currentS == W_stun || currentS == W_idle)
			transform.position += Vector3.up*Mathf.Sin(Time.time*hoverS)*hoverH;
		
	}
	
	void FixedUpdate() {}
	
}

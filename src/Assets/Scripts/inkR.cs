/*
 * In its movement state the creature wanders inside the play area, or pushes away from the center
 * when its Creature is not useful; in any other state it brakes.
 */
using UnityEngine;

public class inkR : Steering {

	Animator anim;
	
	public float walkV = 1f;//movimento normale
	float walkVmod = 1f;//come sopra
	public Vector3 walkParam = new Vector3(0.5f,1f,0.1f);
	public float keepInForce = 5f;

	int R_movement = Animator.StringToHash("Base Layer.R_movement");
		
	// Use this for initialization
	void Start () {
		P = transform.position;
		anim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
		int currentS = anim.GetCurrentAnimatorStateInfo(0).nameHash;
		
		if (currentS == R_movement) {
			if(!gameObject.GetComponent<Creature>().useful) {
				maxV = walkVmod;
				Vector3 escape = (transform.position - Math.V2to3(GameManager.playArea.center)).normalized;
				F = escape*5f;
			}
			else {
				F = wander(walkParam.x, walkParam.y, walkParam.z);	
				F -= Math.eccedingBox(GameManager.playArea, P+F)*keepInForce;
				maxV = walkVmod;
			}
		}
			
		else if (V.magnitude > 0.001f) {
			F = -10f*V;
		}
		else {
			F = Vector3.zero;
		}
		
		applyForces();
		EnsureZeroOverlap();
	}
	
	void FixedUpdate() {}
	
	/// <summary>
	/// Only the walking speed scales; walkV itself is left unchanged.
	/// </summary>
	public void MulitplySpeed(float m) {
		walkVmod = walkV*m;
	}
}

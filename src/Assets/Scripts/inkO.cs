/*
 * Moves a creature that walks, turns and rolls, chosen by the Animator's current state. While
 * walking it wanders inside the play area, or pushes away from the center when its Creature is not
 * useful, and random chances or the L and K keys request a roll or a turn. A turn rotates toward a
 * random point and then either ends or rolls there. Close brakes and sets invincibility, roll
 * steers toward successive random points until another chance ends it, and open clears
 * invincibility.
 */
using UnityEngine;

public class inkO : Steering {
	
	float walkVmod;
	float rollVmod;
	Vector3 rollTo;
	Vector3 turnTo;
	float rToDo;
	Animator anim;

	
	public float walkV = 1f;//movimento normale
	public float rollV = 3f;
	public float rotV = 1f;//rotazione
	public Vector3 walkParam = new Vector3(0.5f,1f,0.1f);
	public float keepInForce = 5f;
	/// <summary>
	/// Both chances are tested once per Update in the movement state.
	/// </summary>
	public float chanceOfRoll = 0.0005f;
	public float chanceOfTurn = 1f/3000;
	public float minRoll = 2f;
	public float maxRoll = 5f;
	public float changeCheckpoint = 0.5f;


	int O_movement = Animator.StringToHash("Base Layer.O_movement");
	int O_turn = Animator.StringToHash("Base Layer.O_turn");
	int O_close = Animator.StringToHash("Base Layer.O_close");
	int O_roll = Animator.StringToHash("Base Layer.O_roll");
	int O_open = Animator.StringToHash("Base Layer.O_open");

	
	// Use this for initialization
	void Awake () {
		P = transform.position;
		anim = gameObject.GetComponent<Animator>();
		// Working speeds start at the inspector values and are rescaled by MulitplySpeed.
		walkVmod = walkV;
		rollVmod = rollV;
	}
	
	// Update is called once per frame
	void Update () {
		
		int currentS = anim.GetCurrentAnimatorStateInfo(0).nameHash;
		
		// Clearing Roll every frame while not useful ends any roll, so the creature returns to
		// walking.
		if(!gameObject.GetComponent<Creature>().useful) {
			anim.SetBool("Roll", false);//she will go back to normal only
		}
		
		if(currentS == O_movement) {
			
			if(!gameObject.GetComponent<Creature>().useful) {
				maxV = walkVmod;
				Vector3 escape = (transform.position - Math.V2to3(GameManager.playArea.center)).normalized;
				F = escape*5f;
			}
			else {
				F = wander(walkParam.x, walkParam.y, walkParam.z);	
				F -= Math.eccedingBox(GameManager.playArea, P+F)*keepInForce;
				maxV = walkVmod;
				if (Input.GetKeyDown(KeyCode.L) || Random.value <= chanceOfRoll) {
					rollTo = Math.PickLocation (minRoll,maxRoll,transform.position);
					anim.SetBool("Roll", true);
				}
				if (Input.GetKeyDown(KeyCode.K) || Random.value <= chanceOfTurn) {
					turnTo = Math.PickLocation(minRoll,maxRoll,transform.position);
					// The sign of this angle picks the turn direction in the turn state.
					rToDo = Math.Angle(head,turnTo-transform.position);
					anim.SetBool("Turn", true);
				}
			}
				
		}
		else if(currentS == O_turn) {
			F = -V*3f+side*rotV*Mathf.Sign(-rToDo);
			if(Vector3.Angle(head,turnTo-transform.position)<5) {
				// Once facing the target within 5 degrees, the turn ends 70% of the time;
				// otherwise the turn target becomes the roll target.
				if (Random.value < 0.7f) {
					anim.SetBool("Turn", false);
				}
				else {
					rollTo = turnTo;
					anim.SetBool("Roll", true);
				}
			}
		}
		else if(currentS == O_close) {
			// Set on every frame of the closing state and cleared only in the opening state.
			gameObject.GetComponent<Creature>().setInvincible(true);
			if (V.magnitude > 0.001f) {
				F = -10f*V;
			}
			else {
				F = Vector3.zero;
			}
			anim.SetBool("Turn", false);
		}
		else if(currentS == O_roll) {
			F =arriveMe(rollTo, 0.5f);
			maxV = rollVmod;
			// Reaching within changeCheckpoint picks a fresh target, so the roll keeps going until
			// Roll is cleared.
			if((transform.position-rollTo).magnitude<changeCheckpoint) {
				rollTo = Math.PickLocation(minRoll,maxRoll,transform.position);
			}
			// The same chance and key that start a roll also end it.
			if (Input.GetKeyDown(KeyCode.L) || Random.value <= chanceOfRoll) {
				anim.SetBool("Roll", false);
			}
		}
		else if(currentS == O_open) {
			gameObject.GetComponent<Creature>().setInvincible(false);
			if (V.magnitude > 0.001f) {
				F = -10f*V;
			}
			else {
				F = Vector3.zero;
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
	}
	
	void FixedUpdate() {}
	
	public void MulitplySpeed(float m) {
		walkVmod = walkV*m;
		rollVmod = rollV*m;
	}
}

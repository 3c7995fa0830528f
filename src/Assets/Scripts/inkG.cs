/*
 * Steers one creature each frame according to the Animator's current base-layer state. In the
 * movement state it wanders inside the play area, or, when its Creature is not useful, pushes
 * straight away from the area's center. A random chance or the J key picks a jump target and
 * starts rotation toward it, and rotation ends in either a jump or a return to walking. JumpEnter
 * starts the Jump coroutine, which moves the transform along an arc with the collider off and
 * invincibility on, and the leap-end state restores them. Forces in F are applied every frame
 * except during the leap, when the coroutine owns the position.
 */
using UnityEngine;
using System.Collections;

public class inkG : Steering {
	Vector3 jumpStart;
	Vector3 jumpTo;
	float jumpDist;
	float jumpTime;
	float rToDo;
	Animator anim;
	
	public float walkV = 1f;//movimento normale
	public float jumpV = 3f;
	public float rotV = 1f;//rotazione
	/// <summary>
	/// Speeds actually used; they keep these starting values until MulitplySpeed rescales them from
	/// walkV and jumpV.
	/// </summary>
	float walkVmod = 1f;//come sopra
	float jumpVmod = 3f;
	public Vector3 walkParam = new Vector3(0.5f,1f,0.1f);
	public float keepInForce = 5f;
	/// <summary>
	/// Checked once per Update, so at 60 frames per second 0.005 gives about 0.3 jumps per second.
	/// </summary>
	public float chanceOfJump = 0.005f;
	public float minJump = 2f;
	public float maxJump = 5f;
	public float jumpH = 1f;
	
	/// <summary>
	/// Compared with the layer-0 nameHash, so these strings must match the Animator's state names.
	/// </summary>
	int G_movement = Animator.StringToHash("Base Layer.G_movement");	
	int G_rotate = Animator.StringToHash("Base Layer.G_rotate");
	int G_leap = Animator.StringToHash("Base Layer.G_leap");
	int G_leapEnd = Animator.StringToHash("Base Layer.G_leapEnd");
	int G_idle = Animator.StringToHash("Base Layer.G_idle");
	
	void Start() {
		P = transform.position;
		anim = gameObject.GetComponent<Animator>();
	}	
	
	void Update() {
		
		int currentS = anim.GetCurrentAnimatorStateInfo(0).nameHash;
			
		if(currentS == G_movement) {
			
			if(!gameObject.GetComponent<Creature>().useful) {
				maxV = walkVmod;
				Vector3 escape = (transform.position - Math.V2to3(GameManager.playArea.center)).normalized;
				F = escape*5f;
			}
			else {
				F = wander(walkParam.x, walkParam.y, walkParam.z);	
				F -= Math.eccedingBox(GameManager.playArea, P+F)*keepInForce;
				maxV = walkVmod;
				if (Input.GetKeyDown(KeyCode.J) || Random.value <= chanceOfJump) {
					jumpTo = Math.PickLocation(minJump,maxJump,transform.position);
					// The sign of this angle picks the turn direction in the rotate state.
					rToDo = Math.Angle(head,jumpTo-transform.position);
					anim.SetBool("Rotate", true);
				}
				if (Input.GetKeyDown(KeyCode.P)) {
					jumpTo = Math.PickLocation(minJump,maxJump,transform.position);
					anim.SetTrigger("PanicLeap");
					JumpEnter();
				}
			}
				
		}
		else if(currentS == G_rotate) {
			// Brakes the current velocity while pushing sideways, on the side opposite the sign of
			// rToDo.
			F = -V*3f+side*rotV*Mathf.Sign(-rToDo);
			// Once facing the target within 5 degrees, or on P, it jumps half the time and
			// otherwise goes back to walking.
			if(Vector3.Angle(head,jumpTo-transform.position)<5||Input.GetKeyDown(KeyCode.P)) {
				if (Random.value < 0.5||Input.GetKeyDown(KeyCode.P)) {
					JumpEnter();
				}
				else {
					anim.SetBool("Rotate", false);
				}
			}
		}
		else if(currentS == G_leap) {
		}
		else if(currentS == G_leapEnd) {
			// Stopped by the same string name it was started with.
			StopCoroutine("Jump");
			gameObject.GetComponent<Creature>().setCollider(true);
			gameObject.GetComponent<Creature>().setInvincible(false);
			//be sure it's all reset
			P = transform.position;
			V = head*1f;
			wandT = transform.position+head*(walkParam.x+walkParam.y);
			anim.SetBool("Rotate", false);
		}
		else {
			if (V.magnitude > 0.001f) {
				F = -10f*V;
			}
			else {
				F = Vector3.zero;
			}
			
			if(currentS == G_idle) {
				if (Input.GetKeyDown(KeyCode.P)) {
					jumpTo = Math.PickLocation(minJump,maxJump,transform.position);
					anim.SetTrigger("PanicLeap");
					JumpEnter();
				}
			}
						
		}
		// Skipped during the leap so applyForces does not fight the coroutine over the position.
		if(currentS != G_leap) {
			applyForces();
			EnsureZeroOverlap();
		}
	}
		
	void FixedUpdate() {}
	
	public void MulitplySpeed(float m) {
		walkVmod = walkV*m;
		jumpVmod = jumpV*m;
	}
	
	void JumpEnter () {
		jumpStart = transform.position;
		jumpDist = (jumpStart-jumpTo).magnitude;
		// Duration from distance and jump speed, for example 4 units at 3 gives 1.433 s; the 0.1 s
		// keeps it positive when the distance is zero.
		jumpTime = jumpDist/jumpVmod + 0.1f;
		StartCoroutine("Jump");
		gameObject.GetComponent<Creature>().setCollider(false);
		gameObject.GetComponent<Creature>().setInvincible(true);
		anim.SetBool("Leap", true);
	}

	IEnumerator Jump () {
		float timer = 0f;
		while (timer < jumpTime) {
			head = (jumpTo-jumpStart).normalized;
			rota = Mathf.Atan2(head.y, head.x) / Mathf.PI * 180;
			transform.rotation = Quaternion.Euler(0f, 0f, rota + startRotAdj);
			// The sine term is zero at both ends and jumpH at the midpoint; the loop stops once
			// timer reaches jumpTime, so the last position set is the one from the frame before
			// that.
			transform.position = Vector3.Lerp(jumpStart, jumpTo, timer/jumpTime);
			transform.position += Vector3.up * Mathf.Sin(timer/jumpTime*Mathf.PI) * jumpH;
			yield return null;
			timer += Time.deltaTime;
		}
		// Clearing Leap lets the Animator move on to the leap-end state.
		anim.SetBool("Leap", false);
	}
	
}

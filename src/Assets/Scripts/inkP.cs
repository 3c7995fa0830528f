/*
 * Moves a creature that either walks or runs, chosen by the Animator's current state. While
 * walking it wanders inside the play area, or pushes away from the center when its Creature is not
 * useful. A random chance or the S key fires Scare and sets Run. The scare state brakes to a stop,
 * and the run state wanders with runParam at the faster speed until N is pressed or the creature
 * stops being useful.
 */
using UnityEngine;

public class inkP : Steering {
	float walkVmod;
	float runVmod;
	Animator anim;
	
	public float walkV = 1f;//movimento normale
	public float runV = 3f;//movimento colpito
	public Vector3 walkParam = new Vector3(0.5f,1f,0.1f);
	public Vector3 runParam = new Vector3(0.9f,1f,0.5f);
	public float keepInForce = 5f;
	/// <summary>
	/// Tested once per Update, so at 60 frames per second this is about one scare per 83 seconds.
	/// </summary>
	public float chanceOfScare = 0.0002f;
	
	
	int P_movement = Animator.StringToHash("Base Layer.P_movement");	
	int P_scare = Animator.StringToHash("Base Layer.P_scare");
	int P_run = Animator.StringToHash("Base Layer.P_run");

	
	// Use this for initialization
	void Awake () {
		P = transform.position;
		anim = gameObject.GetComponent<Animator>();
		walkVmod = walkV;
		runVmod = runV;
	}
	
	// Update is called once per frame
	void Update () {
	
		int currentS = anim.GetCurrentAnimatorStateInfo(0).nameHash;

		if(!gameObject.GetComponent<Creature>().useful) {
			// Clearing Run every frame while not useful ends any run.
			anim.SetBool("Run", false);//she will go back to normal only
		}

		if(currentS == P_movement) {
		
			if(!gameObject.GetComponent<Creature>().useful) {
				maxV = walkVmod;
				Vector3 escape = (transform.position - Math.V2to3(GameManager.playArea.center)).normalized;
				F = escape*5f;
			}
			else {
				F = wander(walkParam.x, walkParam.y, walkParam.z);
				F -= Math.eccedingBox(GameManager.playArea, P+F)*keepInForce;
				maxV = walkVmod;
				if (Input.GetKeyDown(KeyCode.S) || Random.value < chanceOfScare) {
					anim.SetTrigger("Scare");
					anim.SetBool("Run", true);
				}
			}
				
		}
		else if(currentS == P_scare) {
			if (V.magnitude > 0.001f) {
				F = -10f*V;
			}
			else {
				F = Vector3.zero;
			}
		}
		else if(currentS == P_run) {
			
			// Uses the runParam values in place of walkParam, with the same pull back inside the
			// play area.
			F = wander(runParam.x, runParam.y, runParam.z);
			F -= Math.eccedingBox(GameManager.playArea, P+F)*keepInForce;
			maxV = runVmod;
			if (Input.GetKeyDown(KeyCode.N)) {
				anim.SetBool("Run", false);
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
		// Rotation is reset each frame after the forces are applied.
		transform.rotation = Quaternion.identity;
	}	
	
	void FixedUpdate() {}
	
	public void MulitplySpeed(float m) {
		walkVmod = walkV*m;
		runVmod = runV*m;
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.color = Color.red;
		// Draws a sphere at P plus head times runParam.y with radius runParam.x, and a small cube
		// at wandW.
		Gizmos.DrawWireSphere(P+head*runParam.y,runParam.x);
		Gizmos.DrawCube(wandW,Vector3.one*0.1f);
	}
	
	void MovimentoSpirale() {
	}
	
}

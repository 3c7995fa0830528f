/*
 * Moves a creature through lurking, falling, slapping, charging and fleeing, driven by the
 * Animator's current state. While lurking it steers slowly toward random points near itself. On
 * its first frame in the fall state it picks a landing height and a charge delay, then falls until
 * close enough to trigger Slap. A charge timer runs down in every state and sets Charge and then
 * Splat. Once the creature leaves an inner border, it flees along the outward offset and destroys
 * itself when no camera renders it.
 */
using UnityEngine;

public class inkK : Steering {
	Vector3 lurkTo;
	bool initialized;
	Vector3 crashPos;
	float chargeTimer;
	Animator anim;
	Rect blackBorder;
	bool schizza;
	/// <summary>
	/// Offset from the inner border, used both to detect leaving it and as the flee direction.
	/// </summary>
	Vector3 blackOutside;
	
	public float walkV = 0.2f;//movimento normale
	public float fallV = 3f;
	public float schizzaV = 3f;
	float minLurk = 3f;
	float maxLurk = 5f;
	float changeCheckPoint = 0.5f;
	/// <summary>
	/// The charge delay is drawn between 15 and 25 seconds.
	/// </summary>
	float timeToCharge = 20f;
	float timeVariation = 5f;
	
	int K_movement = Animator.StringToHash("Base Layer.K_movement");	
	int K_fall = Animator.StringToHash("Base Layer.K_fall");
	int K_slap = Animator.StringToHash("Base Layer.K_slap");
	int K_warp = Animator.StringToHash("Base Layer.K_warp");
	int K_charge = Animator.StringToHash("Base Layer.K_charge");
	
	
	void Start () {
		P = transform.position;
		anim = gameObject.GetComponent<Animator>();
		lurkTo = Math.PickLocation(minLurk,maxLurk,transform.position);
	}	

	void Update () {

		int currentS = anim.GetCurrentAnimatorStateInfo(0).nameHash;
		
		if (currentS == K_movement) {
		
			if(!schizza) {
				F = arriveMe(lurkTo, 0.5f);
				maxV = walkV;
				// Within 0.5 units of the target, a new one is picked 3 to 5 units away.
				if((transform.position-lurkTo).magnitude<changeCheckPoint) {
					lurkTo = Math.PickLocation(minLurk,maxLurk,transform.position);
				}
			}
			else {
				F = blackOutside*10;
				maxV = schizzaV;
				// Becomes false only when no camera renders the sprite.
				if(!GetComponent<SpriteRenderer>().isVisible) {
					Destroy(gameObject);
				}
			}
		
		}
		else if(currentS == K_fall) {
			// Makes the fall setup run once per object, on its first frame in this state.
			if(!initialized) {
				initialized = true;
				gameObject.GetComponent<Creature>().setCollider(false);
				renderer.sortingOrder = 4;
				// Only the y of crashPos is compared during the fall, and it lands within 4 units
				// of the play area's center height.
				crashPos.y = GameManager.playArea.center.y + Random.Range(-4f,4f);//in the end of the fall you fall on one of the levels
				chargeTimer = Random.Range (timeToCharge - timeVariation, timeToCharge + timeVariation);
			}
			F = Vector3.down*2;
			maxV = fallV;
			// Fires Slap once the creature is less than 0.4 units above the landing height, or
			// anywhere below it.
			if(transform.position.y - crashPos.y < 0.4f) {
				anim.SetTrigger("Slap");
			}
		}
		else if(currentS == K_slap) {
			gameObject.GetComponent<Creature>().setCollider(true);
			renderer.sortingOrder = 1;
			if (V.magnitude > 0.001f) {
				F = -10f*V;
			}
			else {
				F = Vector3.zero;
			}
		}
		else if(currentS == K_warp) {
		
		}
		else if(currentS == K_charge) {
			if(chargeTimer<0) {
				anim.SetTrigger("Splat");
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
		
		// For example, with a 20 s delay Charge is set after 15 s, and Splat fires from the charge
		// state once the timer drops below zero.
		chargeTimer -= Time.deltaTime;//decrease charge Timer ANYWAY in every state
		if(chargeTimer < 5f)
			anim.SetBool("Charge", true);
				
		// Setting size keeps the rect's minimum corner fixed, so the 1.5 shift restores the
		// center: a 20x10 area at (0,0) gives a 17x7 border at (1.5,1.5).
		blackBorder = GameManager.playArea;
		blackBorder.size -= Vector2.one*3;
		blackBorder.center += Vector2.one*1.5f;
		blackOutside = Math.eccedingBox(blackBorder, transform.position);
		
		// Left out while falling, since the creature can start outside the border.
		if(currentS != K_fall) {
			if (blackOutside.magnitude > 0.1 && !schizza) {
				anim.SetBool("Charge", false);
				anim.SetBool("Idle", false);
				anim.SetTrigger("Schizza");
				schizza = true;
				Debug.Log ("sono fuori");
				// Keeps the timer above 5 for about 95 seconds, so Charge is not set again.
				chargeTimer = 100f;//he won't charge anymore
			}
		}
		
		applyForces();
		EnsureZeroOverlap();
		// Rotation is reset each frame after the forces are applied.
		transform.rotation = Quaternion.identity;
	}
	
		

	void FixedUpdate() {}
	
	/// <summary>
	/// Draws the border computed in the last Update.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(blackBorder.center, Math.V2to3(blackBorder.size));
	}
}

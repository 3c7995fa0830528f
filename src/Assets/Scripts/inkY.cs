/*
 * Makes a creature crawl toward random points 3 to 5 units away, or push away from the play area's
 * center when its Creature is not useful. On reaching a point it picks the next one and either
 * rotates toward it or, when the point is more than 90 degrees off its heading, triggers Invert.
 * Inv flips the sprite vertically and reverses force, velocity and the pending turn angle.
 */
using UnityEngine;

public class inkY : Steering {
	Vector3 crawlTo;
	float rToDo;
	Animator anim;
	
	public float walkV = 1f;//movimento normale
	public float rotV = 1f;
	float walkVmod = 1f;
	public float minCrawl = 3f;
	public float maxCrawl = 5f;
	public float changeCheckPoint = 0.5f;

	int Y_movement = Animator.StringToHash("Base Layer.Y_movement");	
	int Y_invert = Animator.StringToHash("Base Layer.Y_invert");
	int Y_rotate = Animator.StringToHash("Base Layer.Y_rotate");

	
	// Use this for initialization
	void Start () {
		P = transform.position;
		anim = gameObject.GetComponent<Animator>();
		crawlTo = Math.PickLocation(minCrawl, maxCrawl, transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		
		int currentS = anim.GetCurrentAnimatorStateInfo(0).nameHash;
		
		if (currentS == Y_movement) {
			if(!gameObject.GetComponent<Creature>().useful) {
				maxV = walkVmod;
				Vector3 escape = (transform.position - Math.V2to3(GameManager.playArea.center)).normalized;
				F = escape*5f;
			}
			else {
				F = arriveMe(crawlTo, 0.5f);
				maxV = walkVmod;
				if((transform.position-crawlTo).magnitude<changeCheckPoint) {
					crawlTo = Math.PickLocation(minCrawl,maxCrawl,transform.position);
					rToDo = Math.Angle(head,crawlTo-transform.position);
					// Targets more than 90 degrees off the heading go through Invert instead of a
					// long rotation.
					if(Mathf.Abs(rToDo)>90) {
						anim.SetTrigger("Invert");
					}
					else {
						anim.SetBool("Rotate", true);
					}
				}
			}
				
		}
		else if (currentS == Y_invert) {
			if (V.magnitude > 0.001f) {
				F = -10f*V;
			}
			else {
				F = Vector3.zero;
			}
		}
		else if (currentS == Y_rotate) {
			// Brakes the velocity while pushing sideways until the heading is within 5 degrees of
			// the target.
			F = -V*3f+side*rotV*Mathf.Sign(-rToDo);
			if(Vector3.Angle(head,crawlTo-transform.position)<5) {
				anim.SetBool("Rotate", false);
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
	}
	
	public void Inv() {
		Vector3 temp = transform.localScale;
		temp.y *= -1f;
		transform.localScale = temp;
		F = -F;
		V = -V;
		// Shifts the turn angle by 180 degrees toward zero: 120 becomes -60 and -100 becomes 80.
		if (rToDo > 0) rToDo -= 180f;
		else rToDo += 180f;
	}
}

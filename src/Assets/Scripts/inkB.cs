/*
 * Drives a creature on Steering. While the animator is in B_movement it wanders inside the play
 * area, or is pushed out from its centre when no longer useful; in other states it brakes. After
 * applyForces it draws a hop on top of P, eases back to P while idle, then resolves overlaps.
 */
using UnityEngine;

public class inkB : Steering
{
    public float walkV = 1;
    /// <summary>
    /// Stays 1 until MulitplySpeed runs, whatever walkV is.
    /// </summary>
    private float walkVmod = 1;
    public Vector3 walkParam = new Vector3(0.5f, 1, 0.1f );
    public float jumpS = 6;
    public float jumpH = 0.3f;

	public float keepInForce = 5;

    private float t0;
    private Vector3 lastJump;

    private Animator anim;
    private int B_movement = Animator.StringToHash("Base Layer.B_movement");
    private int B_idle = Animator.StringToHash("Base Layer.B_idle");
    // Use this for initialization
    void Start ()
    {
        P = transform.position;
        anim = GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update ()
    {

		int currentStat = anim.GetCurrentAnimatorStateInfo (0).nameHash;
		if (currentStat == B_movement) 
		{
			if(!GetComponent<Creature>().useful)
			{
				maxV = walkVmod;	
                Vector3 escapeDir = (transform.position - Math.V2to3(GameManager.playArea.center)).normalized;
                F = escapeDir * 5;
			}
			else
			{
				F = wander (walkParam.x, walkParam.y, walkParam.z);
				
				// Subtracts how far one step would overshoot the play area, scaled by keepInForce.
				F -= Math.eccedingBox(GameManager.playArea, (P + F))*keepInForce;
				
				maxV = walkVmod;
			}
		} 
		else if (V.magnitude > 0.001f) 
		{
			F = -10*V;
		}
		else
		{
			F = Vector3.zero;
		}

		applyForces ();

        // Overrides applyForces' rotation so the sprite stays upright.
        transform.rotation = Quaternion.identity;

		if(currentStat == B_movement)
		{
            // Hop height peaks at jumpH; jumpS 6 gives a hop about every 0.52 s, and the clip
            // restarts near the ground.
            transform.position += Vector3.up * Mathf.Abs(Mathf.Sin((Time.time - t0) * jumpS)) * jumpH;

			lastJump = transform.position;

            if (Mathf.Abs(Mathf.Sin((Time.time - t0) * jumpS)) <= 0.1f)
            {
                anim.ForceStateNormalizedTime(0);
            }

        }
		else if (currentStat == B_idle)
		{
            transform.position = lastJump = Vector3.Lerp(lastJump, P, Time.deltaTime);
			// Resetting t0 makes the next hop start from the ground.
			t0 = Time.time;
        }

		EnsureZeroOverlap ();
    }

    void FixedUpdate()
    {

    }

    public void MulitplySpeed(float m)
    {
        walkVmod = walkV * m;
    }
}

/*
 * Steering behaviours for a 2D agent, each returning a force equal to a desired velocity minus the
 * current one. apply caps the force stored in the force field and integrates it into velocity,
 * position, heading and side. Pursuit, evade, interpose and offset pursuit read the other agent's
 * MovingObject to predict where it will be. The behaviours measure from transform.position, while
 * apply advances the position field and writes only transform.rotation.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour
{ 
    public float mass;

    public float maxSpeed;
    public float maxForce;
    public float maxTurn;

    [Range (0, 1)]
    public float friction;

    public bool drawGizmos;

    /// <summary>
    /// Integrated by apply; not copied to or from transform.position here.
    /// </summary>
    protected Vector3 position;
    protected Vector3 velocity;
    protected Vector3 acceleration;
    protected Vector3 force;

    /// <summary>
    /// Unit direction of travel set by apply; side is heading crossed with +z, pointing clockwise
    /// of it.
    /// </summary>
    protected Vector3 heading;
    protected Vector3 side;
    
    protected float headingRotation;

    /// <summary>
    /// Target of the latest seek, flee or arrive, read only by OnDrawGizmos.
    /// </summary>
    protected Vector3 desiredLocation;
    protected Vector3 wandTarget;

    protected Vector3 targWorld;
    protected Vector3 targLocal;

    private Vector3 pos1;
    private Vector3 pos2;
    private Vector3 bestHiding;
    /// <summary>
    /// Index into pathFollow's checkpoints that persists between calls.
    /// </summary>
    private int currCheck;

    public Vector3 seek(Vector3 targetPos)
    {
        desiredLocation = targetPos;
        Vector3 desired = (targetPos - transform.position).normalized * maxSpeed;
        return (desired - velocity);
    }

    public Vector3 flee(Vector3 targetPos, float panicDistance)
    {
        float distance = Vector3.Magnitude(transform.position - targetPos);
        //If pacing distance is not inf then flee out of the circle area
        if (panicDistance != 0 && distance > panicDistance)
        {
            // A non-zero panicDistance is a radius beyond which the target is ignored; 0 means
            // flee at any range.
            return Vector3.zero;    
        }

        Vector3 desired = (targetPos - transform.position).normalized * maxSpeed * (-1);
        // Drawn marker only: panic 5 at distance 3 puts it 2 units farther from the target.
        float desiredLocationDist = (panicDistance == 0) ? 1000 : (panicDistance - distance);

        desiredLocation = transform.position + (transform.position - targetPos).normalized * desiredLocationDist;

        return (desired - velocity);
    }

    public Vector3 arrive(Vector3 targetPos, float deceleration)
    {
        desiredLocation = targetPos;
        Vector3 target = targetPos - transform.position;
        float dist = Vector3.Magnitude(target);
        // Within 0.5 units it returns no force at all, not a braking force.
        if (dist > 0.5f)
        {
            // Distance 4 with deceleration 2 asks for speed 2, capped at maxSpeed.
            float speed = Mathf.Clamp(dist / deceleration, 0, maxSpeed);
            Vector3 desired = target * (speed / dist);
            return (desired - velocity);
        }

        return Vector3.zero;
    }

    public Vector3 pursuit(GameObject target, float lookAheadMultiplier)
    {
        // target must carry a MovingObject.
        MovingObject targetMovingObject = target.GetComponent<MovingObject>();

	    Vector3 positionToTarget = target.transform.position - transform.position;
		// With the target ahead and this value below -0.95 (headings within about 18 degrees of
		// opposite), the approach is head-on and prediction is skipped.
		float relativeHeading = Vector3.Dot(heading, targetMovingObject.heading);

	    // If poursuer is directly looking towards target, aim should be towars directly 
	    if (Vector3.Dot(positionToTarget, heading) > 0 && (relativeHeading < -0.95))
	      return seek(target.transform.position);

		// Distance over combined speeds: 10 units, maxSpeed 3 and target speed 2 give 2 seconds,
		// times the multiplier.
		float lookAheadTime = Vector3.Magnitude(positionToTarget) / (maxSpeed + Vector3.Magnitude(targetMovingObject.velocity)) * lookAheadMultiplier;
		return seek(target.transform.position + targetMovingObject.velocity * lookAheadTime);
    }

    public Vector3 evade(GameObject target, float lookAheadMultiplier, float evadeDistance)
    {
        MovingObject targetMovingObject = target.GetComponent<MovingObject>();

	    Vector3 positionToTarget = target.transform.position - transform.position;

		//Ahead multiplier sets if we should look ahead to see when we are intercepting with target.
		float lookAheadTime = Vector3.Magnitude(positionToTarget) / (maxSpeed + Vector3.Magnitude(targetMovingObject.velocity)) * lookAheadMultiplier;
		return flee(target.transform.position + targetMovingObject.velocity * lookAheadTime, evadeDistance);
    }

    public Vector3 wander(float wandRadius, float wandDistance, float wandJitter)
    {
		// Jitter moves the target around a circle of wandRadius. Adding wandDistance on local x
		// puts the circle ahead along heading before LtoW converts it to world space.
		wandTarget += new Vector3(Random.value * 2 - 1, Random.value * 2 - 1, 0) * wandJitter;
		wandTarget = wandTarget.normalized * wandRadius;

		targLocal = wandTarget + new Vector3(wandDistance, 0, 0);
		targWorld = Math.LtoW(transform.position, targLocal, heading, side);

		return seek(targWorld);
    }

	public Vector3 interpose(GameObject agent1, GameObject agent2, float deceler)
	{
		MovingObject movingObject1 = agent1.GetComponent<MovingObject>();
		MovingObject movingObject2 = agent2.GetComponent<MovingObject>();

		Vector3 midPoint = (agent1.transform.position + agent2.transform.position) / 2;
	    
		// Both agents are predicted after the time this agent needs at full speed to reach their
		// current midpoint; it then arrives at the midpoint of those predictions.
		float timeToMidPoint = Vector3.Distance(transform.position, midPoint) / maxSpeed;
	    pos1 = agent1.transform.position + movingObject1.velocity * timeToMidPoint;
	    pos2 = agent2.transform.position + movingObject2.velocity * timeToMidPoint;
		midPoint = (pos1 + pos2) / 2;

		return arrive(midPoint, deceler);
	}
	
	public Vector3 getHidingPosition(Vector3 lurkerPos, GameObject cover)
	{
	    // The cover needs a CircleCollider2D; the stand-off is its radius times its x scale plus
	    // half a unit, on the far side from the lurker.
	    float distAway = cover.GetComponent <CircleCollider2D>().radius * cover.transform.localScale.x +0.5f;
	    

	    Vector3 dir = cover.transform.position - lurkerPos;
	    return cover.transform.position + dir.normalized * distAway;
	}
	
	public Vector3 hide(GameObject lurker)
	{
	    float closestCover = float.MaxValue;
	    
		Vector3 temp;
		float tempdist;

	    GameObject[] covers = GameObject.FindGameObjectsWithTag("cover");
		if (covers.Length == 0)
		{
			Debug.Log("no covers found");
		}
	    // Picks the hiding spot nearest to this agent.
	    foreach (GameObject cover in covers)
	    {
	        temp = getHidingPosition(lurker.transform.position, cover);
	        tempdist = Vector3.Magnitude(temp - transform.position);
	      
	        if (tempdist < closestCover) 
	        {
	            closestCover = tempdist;
	            bestHiding = temp;
	        }
	    }
	    // This holds only when nothing carries the cover tag; the agent then evades with panic
	    // distance 0, that is, at any range.
	    if (closestCover == float.MaxValue)
	    {
	        return evade(lurker, 1.0f, 0.0f);
	    }
	    return arrive(bestHiding, 0.3f);
	    
	}

	public Vector3 pathFollow(Vector3[] checkpoint, float seekDistance, bool loop)
	{
		if (checkpoint.Length != 0)
		{
		    // Advances once within seekDistance; on the last checkpoint with loop set, subtracting
		    // Length - 1 wraps currCheck to 0.
		    if (Vector3.Distance((checkpoint[currCheck]), transform.position) < (seekDistance))
		    {
		        if (currCheck < (checkpoint.Length - 1))
		        {
		            currCheck++;
		        }
		        else if (loop)
		        {
		            currCheck-= (checkpoint.Length - 1);
		        }
		    }
		    // Without looping, the agent slows onto the last checkpoint with arrive and seeks the
		    // others at full speed.
		    if (!(loop) && (currCheck == checkpoint.Length - 1))
		    {
		        return arrive(checkpoint[currCheck], 1.0f);
		    }
		    else
		    {
		        return seek(checkpoint[currCheck]);
		    }  
		}
		else return Vector3.zero;
	}

	protected Vector3 offsetPursuit(GameObject leader, Vector3 offset, float deceleration)
	{
	    MovingObject leaderMovingObject = leader.GetComponent<MovingObject>();
	    // offset is in the leader's frame: x along its heading, y along its side.
	    Vector3 worldOffsetPos = Math.LtoW(leader.transform.position, offset, leaderMovingObject.heading, leaderMovingObject.side);
	
	    Vector3 toOffset = worldOffsetPos - transform.position;

		float lookAheadTime = Vector3.Magnitude(toOffset) / (maxSpeed + Vector3.Magnitude(leaderMovingObject.velocity));
	    
		return arrive(worldOffsetPos + leaderMovingObject.velocity * lookAheadTime, deceleration);
	}
    
    public void apply()
    {
		force = Vector3.ClampMagnitude(force, maxForce);

        acceleration = force / mass;

		velocity += acceleration * Time.deltaTime;

		velocity = Vector3.ClampMagnitude(velocity, maxSpeed);

		// Per-second retention: friction 0.1 keeps 90 percent of the speed after one second
		// whatever the frame rate, and friction 1 stops the agent.
		velocity *= Mathf.Pow(1.0f - friction, Time.deltaTime);
		position += velocity * Time.deltaTime;

        // Below a speed of 1e-5, heading resets to +x instead of normalizing a near-zero vector.
        if (velocity.sqrMagnitude > 0.0000000001f)
        {
            heading = velocity.normalized;
        }
        else
        {
            heading = Vector3.right;
        }
        side = Vector3.Cross(heading, Vector3.forward).normalized;

        headingRotation = (Mathf.Atan2(heading.y, heading.x)/Mathf.PI)*180; 

        Debug.Log(position);

        // The extra 180 degrees points the object's local x away from the heading.
        transform.rotation = Quaternion.Euler(0,0,headingRotation + 180);
    }

	void OnDrawGizmos()
	{
		if (drawGizmos)
		{
		    Vector3 pos = transform.position;
			
		    Gizmos.color = Color.white;
		    Gizmos.DrawLine(pos, pos + heading);
		    Gizmos.DrawLine(pos, pos + side);
		            
		    Gizmos.color = Color.green;
		    Gizmos.DrawLine(pos, pos + velocity);
		
		    Gizmos.color = Color.blue;
		    Gizmos.DrawLine(pos, pos + acceleration);
			
		    Gizmos.color = Color.gray;        
		    Gizmos.DrawLine(transform.position, desiredLocation);
		    Gizmos.DrawCube(desiredLocation, Vector3.one/5);
		}
	}       
}

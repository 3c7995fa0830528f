/*
 * Steering base whose integration clamps forward and sideways speed separately. applyForces
 * resolves velocity into the heading and side frame, clamps each part, and writes the integrated P
 * to the transform. Subclasses set F from a behaviour, call applyForces, and may call
 * EnsureZeroOverlap to push P out of nearby creatures.
 */
using UnityEngine;

public class Steering : MonoBehaviour{ 

	public float mass = 1;//has no mass engine yet
	public float maxV = 1;//for now this is more like a minimum steering velocity
	public float maxF = 100;
	public float maxT = 1;
	
	[Range (0, 1)]
	public float fric = .1f;
	
	public bool drawGizmos = true;

	protected Vector3 P;//"position"
	public Vector3 V;//"velocity"
	public Vector3 A;//"acceleration"
	protected Vector3 F;//"force"
	public int startRotAdj = 180;
	
	/// <summary>
	/// calcHead keeps the heading from before the latest update that had enough speed, and is used
	/// as the fallback when nearly stopped.
	/// </summary>
	protected Vector3 head = Vector3.right;//my heading
	protected Vector3 calcHead = Vector3.right;//my heading
	protected Vector3 side;//sideways direction
	
	protected float rota;

	protected Vector3 desiredP;
	public Vector3 wandT;
	public Vector3 wandL;
	public Vector3 wandW;
	
	public Vector3 seek(Vector3 targetP)
	{
		desiredP = targetP;
		Vector3 desired = (targetP - transform.position).normalized * maxV;
		return (desired - V);
	}

	public Vector3 arrive(Vector3 targetP, float deceleration)
	{
		desiredP = targetP;
		Vector3 target = targetP - transform.position;
		float dist = Vector3.Magnitude(target);
		if (dist > 0.5f)
		{
			float speed = Mathf.Clamp(dist / deceleration, 0, maxV);
			Vector3 desired = target * (speed / dist);
			return (desired - V);
		}
		
		return Vector3.zero;
	}
	
	public Vector3 arriveMe(Vector3 targetP, float decelerationR)
	{
		desiredP = targetP;
		Vector3 target = targetP - transform.position;
		float dist = Vector3.Magnitude(target);
		
		// Inside the radius it returns a force along the heading of -v²/(2d), the steady
		// deceleration that stops in distance d: v = 2 and d = 1 give -2. Within a hundredth of
		// the radius it returns zero.
		if (dist > decelerationR) {//when on slow down end then seek full speed
			return seek (targetP);
		}
		else if (dist > decelerationR/100)
		{
			float speed = V.magnitude*V.magnitude/(-2*dist);
			Vector3 desired = head*speed;
			return desired;
		}

		return Vector3.zero;
	}

	public Vector3 wander(float wandRadius, float wandDistance, float wandJitter)
	{
		wandT += new Vector3(Random.value * 2 - 1, Random.value * 2 - 1, 0) * wandJitter;
		wandT = wandT.normalized * wandRadius;
		
		wandL = wandT + new Vector3(wandDistance, 0, 0);
		wandW = Math.LtoW(transform.position, wandL, head, side);

		return seek(wandW);
	}
	
	public Vector3 wanderInside(float wandRadius, float wandDistance, float wandJitter)
	{
		int count = 0;
		// Retries until the target lies in the play area or 1000 tries pass; each retry keeps the
		// earlier jitter.
		do{
			wandT += new Vector3(Random.value * 2 - 1, Random.value * 2 - 1, 0) * wandJitter;
			wandT = wandT.normalized * wandRadius;
			
			wandL = wandT + new Vector3(wandDistance, 0, 0);
			wandW = Math.LtoW(transform.position, wandL, head, side);
			count++;
		}
		while(!Math.IsInsideBox(GameManager.playArea, wandW) && count<1000);
		
		return seek(wandW);
	}

	public void applyForces()
	{
		F = Vector3.ClampMagnitude(F, maxF);
		A = F/mass;
		
		V+=(A*Time.deltaTime);

		side = Vector3.Cross(head, Vector3.forward).normalized;
		// x is the speed along head and y the speed along side; any z part is dropped.
		Vector3 fromV = Math.WtoL(V, head, side);

		// Forward speed may be negative, so reversing is allowed, and the sideways cap maxT limits
		// turning.
		float velUp = Mathf.Clamp(fromV.x, -maxV, maxV);
		float velLat= Mathf.Clamp(fromV.y, -maxT, maxT);

		V = (head*velUp) + (side*velLat);
		V*=Mathf.Pow(1.0f-fric, Time.deltaTime);
			P+= V*Time.deltaTime;

		if(V.magnitude > 0.001f)
		{
			calcHead = head;
			head = V.normalized;
		}
		else
		{
			head = calcHead;
		}

		side = Vector3.Cross(head, Vector3.forward).normalized;

		rota = ((Mathf.Atan2(head.y, head.x))/Mathf.PI)*180;

		// P drives the transform, so setP, not moving the transform, relocates the agent.
		transform.position = P;

		transform.rotation = Quaternion.Euler(0,0, startRotAdj + rota);
	}



	public void EnsureZeroOverlap()
	{
			GameObject[] creatures = GameObject.FindGameObjectsWithTag("Creature");

			foreach (GameObject creature in creatures)
			{
				// Tagged creatures without a Creature component are destroyed; this object must
				// itself have one.
				if(creature.GetComponent<Creature>() == false)
				{
					Destroy(creature);
				}
				else if (creature != gameObject && gameObject.GetComponent<Creature>().colliderActive && creature.GetComponent<Creature>().colliderActive)
				{
					Vector3 dist = (creature.transform.position - transform.position);

					float distance = dist.magnitude;
					// Centres closer than 0.7 units push only this object away by the full
					// overlap: distance 0.5 moves P by 0.2. Coincident centres give no direction
					// and no push.
					float overlap = 0.7f - distance;
					if (overlap > 0)
					{
						P +=(-dist).normalized*overlap;
					}
				}

			}

	}

	void OnDrawGizmos()
	{
		if (drawGizmos)
		{
			Vector3 pos = transform.position;
			
			Gizmos.color = Color.gray;        
			Gizmos.DrawLine(transform.position, desiredP);
			Gizmos.DrawCube(desiredP, Vector3.one/20);
			
			Gizmos.color = Color.green;
			Gizmos.DrawLine(pos + side/50, pos + V + side/50);
			
			Gizmos.color = Color.red;
			Gizmos.DrawLine(pos - side/50, pos + A - side/50);
		}
	}   
	
	public void setP(Vector3 _p)
	{
		P = _p;
	}
	
    
}

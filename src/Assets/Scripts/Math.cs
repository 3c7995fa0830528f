/*
 * Static vector helpers for the steering scripts. Determinants and Cramer's rule convert between
 * world space and a local frame built from a heading and a side vector. Other helpers convert
 * angles, test points against GameManager.playArea, sample random points and convert small types.
 */
using UnityEngine;

public class Math : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
	    
	}
	
	// Update is called once per frame
	void Update()
    {

    }

	void FixedUpdate () 
	{
		
	}

	public static float Det(Vector3 a, Vector3 b, Vector3 c)
	{
		// Determinant of the matrix with columns a, b and c, equal to a·(b×c); it is zero when the
		// three vectors lie in one plane.
		float det = (a.x*b.y*c.z) + (b.x*c.y*a.z) + (c.x*a.y*b.z) - (a.z*b.y*c.x) - (b.z*c.y*a.x) - (c.z*a.y*b.x);
		
		return det;
	}
	
	public static Vector2 V3to2(Vector3 v)
	{
		Vector2 V2 = new Vector2(v.x, v.y);
		
		return V2;
	}
	public static Vector3 V2to3(Vector2 v)
	{
		Vector3 V3 = new Vector3(v.x, v.y, 0);
		
		return V3;
	}
	
	public static Vector3 WtoL(Vector3 P, Vector3 h, Vector3 s)
	{
		Vector3 n = Vector3.Cross(h, s);
		
		Vector3 l;
		//ax + by + cz = d
		float al = Det(h, s, n);
		l.x = Det(P, s, n)/al;
		l.y = Det(h, P, n)/al;
		l.z = Det(h, s, P)/al;
		
		return l;
	}
	public static Vector3 LtoW(Vector3 pos, Vector3 coor, Vector3 h, Vector3 s)
	{
		//El vector incognita
		Vector3 i = Vector3.Cross(h, s);
		
		//la solucion es la siguiente, igualando en forma de combinacion lineal del origen (pos) y el punto final
		Vector3 P = pos + coor.x*h + coor.y*s + coor.z*i;
		// Inverse of WtoL plus an origin: coor (1, 2, 0) with h = (1, 0, 0) and s = (0, -1, 0)
		// gives pos + (1, -2, 0).
		return P;
	}
	
	public static Vector3 LtoW2D(Vector2 pos, Vector2 h, Vector2 coor)
	{
		// s is h turned 90 degrees counterclockwise; the Vector2 result widens to a Vector3 with z
		// = 0.
		Vector2 s = new Vector2(-h.y, h.x);
		
		//la solucion es la siguiente, igualando en forma de combinacion lineal del origen (pos) y el punto final
		Vector2 P = pos + coor.x*h + coor.y*s;
		return P;
	}
	
	public static Vector2 heading2D(float angle)
	{
		// angle is in radians: 0 gives (1, 0), and half pi gives (0, 1).
		Vector2 h = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
		
		return h;
	}
	
	public static float headingRot(Vector2 h)
	{
		// Degrees in (-180, 180]; (0, -1) gives -90.
		float angle = (Mathf.Atan2(h.y, h.x))/Mathf.PI*180;
		
		return angle;
	}
	
	/// <summary>
	/// Edges count as inside, and P.z is ignored.
	/// </summary>
	public static bool IsInsideBox(Rect B, Vector3 P)
	{
		//Las caras en X
		bool inX = B.min.x <= P.x && P.x <= B.max.x;
		
		//Las caras en Y
		bool inY = B.min.y <= P.y && P.y <= B.max.y;
		
		bool isInside = inX && inY;
		
		return isInside;
	}
	
	public static Vector3 eccedingBox(Rect bounds, Vector3 point) 
	{
	    // Each axis holds the signed distance past the nearer edge, or zero while inside; with x
	    // bounds 0 to 10, x = 12 gives 2 and x = -3 gives -3.
	    Vector3 distanceToBox = Vector3.zero;
	    if (point.x < bounds.min.x)
	      distanceToBox.x = point.x - bounds.min.x;
	    else if (point.x > bounds.max.x)
	      distanceToBox.x = point.x - bounds.max.x;
	    
	    if (point.y < bounds.min.y)
	      distanceToBox.y = point.y - bounds.min.y;
	    else if (point.y > bounds.max.y)
	      distanceToBox.y = point.y - bounds.max.y;

	    return distanceToBox;
	}
	
	public static float Angle(Vector3 a, Vector3 b)
	{
		float angle1 = Mathf.Atan2(a.y, a.x) * 180 / Mathf.PI;
		float angle2 = Mathf.Atan2(b.y, b.x) * 180 / Mathf.PI;
		
		// Wrapping returns the shorter turn from a to b: a at 170 and b at -170 gives -340,
		// corrected to 20.
		float angle = angle2-angle1;
		
		if (angle > 180)
		{
			angle -= 360;
		}
		else if (angle < -180)
		{
			angle += 360;
		}
		
		return angle;
	}
	
	public static Vector3 PickLocation(float min, float max, Vector3 pos)
	{
		int count = 0;
		Vector3 newlocation;
		int internalCount = 0;
		// Each try picks a random distance between min and max in a random direction. After ten
		// misses the tries centre on the play area instead of pos, and after 1000 the last point
		// is returned even if it lies outside.
		do
		{
			float r = Random.Range(min, max);
			float Angle = Random.value * 2 * Mathf.PI;
			
			if (count < 10)
				newlocation = pos;
			else
			{
				newlocation = V2to3(GameManager.playArea.center);
			}

			newlocation += new Vector3(Mathf.Cos(Angle), Mathf.Sin(Angle), 0) * r;
			
			count++;
			internalCount++;
		}
		while (!IsInsideBox(GameManager.playArea,newlocation) && internalCount<1000);
		
		return newlocation;
	}

	public static bool Int2Bool(int i)
	{
		bool b = false;
		// Only exactly 1 maps to true; 2 or -1 give false.
		if (i == 1)
			b = true;
		
		return b;
	}
	
	public static int Bool2Int(bool b)
	{
		int i = 0;
		if (b)
			i = 1;
		
		return i;
	}
	
	public static Vector2 RandomDonut(float innerC, float outerC)
	{
		Vector2 randomDir = Random.insideUnitCircle;
		// The result length is innerC plus the draw's length times the ring width: 8, 12 and
		// length 0.5 give 10; a zero draw returns zero.
		Vector2 center = randomDir.normalized*innerC;

		center += randomDir*(outerC-innerC);

		return center;
	}

	public static Vector2[] Float2Vector2(float[] f)
	{
		Vector2[] V2 = new Vector2[f.Length];
		
		for (int i = 0; i < f.Length; i++)
		{
			// Each value becomes the y of a vector whose x is 0.
			V2[i].x = 0;
			V2[i].y = f[i];
		}
		return V2;
	}
}

// Stand-in for Unity's engine: 2D colliders in world space and the ray test that picks what is touched.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds { get { return Engine.WorldBounds(transform, offset, size); } }
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 l = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			return Mathf.Abs(l.x - offset.x) <= size.x / 2 && Mathf.Abs(l.y - offset.y) <= size.y / 2;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), new Vector3(2, 2, 0) * worldRadius); } }
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 c = transform.TransformPoint(offset);
			return (new Vector2(c.x, c.y) - point).magnitude <= worldRadius;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		// The nearest enabled collider along the ray, leaving out layer 2 (Ignore Raycast).
		public static RaycastHit2D GetRayIntersection(Ray ray)
		{
			RaycastHit2D best = new RaycastHit2D();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.Objects)
			{
				// Only the first Collider2D of each object is tested here; Unity tests every
				// collider on it.
				Collider2D c = go.GetComponent<Collider2D>();
				if (c == null || !c.enabled || go.layer == 2 || !go.activeInHierarchy) continue;
				float t = (go.transform.position.z - ray.origin.z) / ray.direction.z;
				Vector3 p = ray.origin + ray.direction * t;
				if (t >= 0 && t < nearest && c.OverlapPoint(p))
				{
					nearest = t;
					best.collider = c;
					best.point = p;
				}
			}
			return best;
		}
	}
}

// Stand-in for the Unity engine's cameras and physics: orthographic cameras, box colliders, raycasts and triggers.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal Vector3 min
		{
			get { return transform.position + center - size / 2; }
		}

		internal Vector3 max
		{
			get { return transform.position + center + size / 2; }
		}

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}

		internal bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return a.x <= p.x && p.x <= b.x && a.y <= p.y && p.y <= b.y && a.z <= p.z && p.z <= b.z;
		}
	}

	public static class Physics
	{
		// The nearest box of an active object that the ray enters; a box that holds the origin is skipped.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach(BoxCollider box in Host.Boxes())
			{
				if((layerMask & (1 << box.gameObject.layer)) == 0 || box.Contains(ray.origin)) continue;
				float enter = Enter(ray, box.min, box.max);
				if(enter < Mathf.Infinity && enter <= nearest)
				{
					nearest = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, ~0);
		}

		// Slab test: the distance at which the ray enters the box, or infinity.
		static float Enter(Ray ray, Vector3 min, Vector3 max)
		{
			float near = 0, far = Mathf.Infinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for(int i = 0; i < 3; i++)
			{
				if(d[i] == 0)
				{
					if(o[i] < lo[i] || o[i] > hi[i]) return Mathf.Infinity;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near <= far ? near : Mathf.Infinity;
		}
	}

	// Orthographic, looking along +z: orthographicSize world units per half screen height.
	public class Camera : Behaviour
	{
		/// <summary>
		/// The default here is 300, where Unity's default orthographic size is 5; the conversions
		/// below also ignore the camera's rotation, which Unity applies.
		/// </summary>
		public float orthographicSize = 300;

		float PixelsPerUnit
		{
			get { return Screen.height / 2f / orthographicSize; }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = position - transform.position;
			return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit, Screen.height / 2f + p.y * PixelsPerUnit, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 600 pixels in this stub, unlike Unity, where Screen gives the size of
		/// the current window.
		/// </summary>
		public static int width
		{
			get { return 960; }
		}

		public static int height
		{
			get { return 600; }
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): colliders and raycasts against axis-aligned boxes.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		internal abstract bool Raycast(Ray ray, out RaycastHit hit);
	}

	// An axis-aligned box at the transform's position, moved by center.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			// The transform's rotation and scale are ignored in this stub, unlike Unity, where the
			// box turns and scales with its transform.
			Vector3 min = transform.position + center - size / 2;
			Vector3 max = transform.position + center + size / 2;
			float near = float.MinValue;
			float far = float.MaxValue;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i];
				float d = ray.direction[i];
				if (d == 0)
				{
					if (o < min[i] || o > max[i])
						return false;
					continue;
				}
				float t1 = (min[i] - o) / d;
				float t2 = (max[i] - o) / d;
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > near)
				{
					near = t1;
					axis = i;
				}
				if (t2 < far)
					far = t2;
			}
			// A ray that starts inside the box does not hit it.
			if (near >= far || near < 0)
				return false;
			float[] normal = new float[3];
			normal[axis] = ray.direction[axis] > 0 ? -1 : 1;
			hit.distance = near;
			hit.point = ray.origin + ray.direction * near;
			hit.normal = new Vector3(normal[0], normal[1], normal[2]);
			hit.collider = this;
			return true;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			List<RaycastHit> hits = Hits(ray, distance);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
		{
			// Hits come nearest first here, unlike Unity's RaycastAll, whose order is not set.
			return Hits(new Ray(origin, direction), distance).ToArray();
		}

		// The active colliders that the ray enters within distance, nearest first.
		static List<RaycastHit> Hits(Ray ray, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in FrameLoop.objects)
			{
				Collider collider = go.collider;
				RaycastHit hit;
				if (go.active && collider != null && collider.Raycast(ray, out hit) && hit.distance <= distance)
					hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
	}
}

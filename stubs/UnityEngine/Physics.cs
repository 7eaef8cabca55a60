// Stand-in for the Unity engine: Physics.Raycast, Ray and RaycastHit (axis-aligned boxes, no simulation)
using System;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>
		/// Nearest enabled BoxCollider on an active scene object whose world box the ray enters:
		/// centred at position, size scaled by lossyScale, rotation ignored.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					if (!(c is BoxCollider box) || !box.enabled) continue;
					Vector3 scale = go.transform.lossyScale;
					Vector3 center = go.transform.position;
					Vector3 half = Vector3.Scale(box.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) * 0.5f;
					if (Intersect(ray, center - half, center + half, out float distance) && (!found || distance < hitInfo.distance))
					{
						found = true;
						hitInfo = new RaycastHit { collider = box, distance = distance, point = ray.GetPoint(distance) };
					}
				}
			}
			return found;
		}

		/// <summary>Slab test; distance 0 when the origin is inside.</summary>
		static bool Intersect(Ray ray, Vector3 min, Vector3 max, out float distance)
		{
			double tMin = 0.0, tMax = double.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				double o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-12)
				{
					if (o < min[i] || o > max[i]) return false;
					continue;
				}
				double t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				if (t1 > t2) { double tmp = t1; t1 = t2; t2 = tmp; }
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			distance = (float)tMin;
			return true;
		}
	}
}

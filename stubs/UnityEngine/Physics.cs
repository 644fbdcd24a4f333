// Stand-in for Unity's physics (UnityEngine): axis-aligned sphere and box colliders, ray and sphere casts, rigid bodies under gravity, triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public abstract class Collider : Component
	{
		public bool isTrigger { get; set; }

		/// <summary>Distance along the ray to where a sphere of this radius first touches the collider, or -1.</summary>
		internal abstract float Cast(Ray ray, float radius);
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		internal float WorldRadius
		{
			get { Vector3 s = transform.localScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}

		internal override float Cast(Ray ray, float radius)
		{
			float r = WorldRadius + radius;
			Vector3 o = ray.origin - transform.position;
			float b = Vector3.Dot(o, ray.direction), c = Vector3.Dot(o, o) - r * r;
			if (c <= 0) return -1;
			float disc = b * b - c;
			if (disc < 0 || b > 0) return -1;
			return -b - (float)Math.Sqrt(disc);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		internal Vector3 HalfExtents
		{
			get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2; }
		}

		internal override float Cast(Ray ray, float radius)
		{
			// A sphere cast is tested against the box grown by the radius on each axis, so near
			// edges and corners it can hit where Unity's rounded sweep would miss.
			Vector3 e = HalfExtents + Vector3.one * radius, o = ray.origin - transform.position, d = ray.direction;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, ee = { e.x, e.y, e.z };
			if (Math.Abs(o.x) < e.x && Math.Abs(o.y) < e.y && Math.Abs(o.z) < e.z) return -1;
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-9f)
				{
					if (Math.Abs(oo[i]) > ee[i]) return -1;
					continue;
				}
				float t1 = (-ee[i] - oo[i]) / dd[i], t2 = (ee[i] - oo[i]) / dd[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool detectCollisions { get; set; } = true;

		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
		public void AddTorque(float x, float y, float z) { if (!isKinematic) angularVelocity += new Vector3(x, y, z) / mass * Time.fixedDeltaTime; }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray, 0, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Cast(new Ray(origin, direction), 0, out _, maxDistance, DefaultRaycastLayers); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(ray, radius, out hitInfo, maxDistance, layerMask); }

		/// <summary>The nearest collider on the mask's layers that the ray, or a sphere moved along it, meets.</summary>
		static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Engine.Components<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d = c.Cast(ray, radius);
				if (d >= 0 && d <= maxDistance && d < best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Moves the bodies by their velocity under gravity, then tells trigger entries to the scripts of both objects that have OnTriggerEnter.</summary>
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			List<Rigidbody> bodies = Engine.Components<Rigidbody>().ToList();
			foreach (Rigidbody rb in bodies.Where(b => !b.isKinematic))
			{
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
				float angle = rb.angularVelocity.magnitude * dt * 180 / (float)Math.PI;
				if (angle > 0) rb.transform.rotation = Quaternion.AngleAxis(angle, rb.angularVelocity) * rb.transform.rotation;
			}
			List<Collider> colliders = Engine.Components<Collider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody rb in bodies.Where(b => b.detectCollisions))
				foreach (Collider a in rb.gameObject.components.OfType<Collider>())
					foreach (Collider b in colliders)
					{
						Rigidbody other = b.GetComponent<Rigidbody>();
						// Solid colliders never push apart, and no OnCollisionEnter, OnTriggerStay
						// or OnTriggerExit is sent, unlike Unity.
						if (b.gameObject == a.gameObject || !(a.isTrigger || b.isTrigger) || (other != null && !other.detectCollisions) || !Overlap(a, b)) continue;
						var pair = a.id < b.id ? (a, b) : (b, a);
						if (!now.Add(pair) || touching.Contains(pair)) continue;
						a.gameObject.Send("OnTriggerEnter", b);
						b.gameObject.Send("OnTriggerEnter", a);
					}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa && b is SphereCollider sb)
				return Vector3.Distance(sa.transform.position, sb.transform.position) <= sa.WorldRadius + sb.WorldRadius;
			if (a is BoxCollider ba && b is BoxCollider bb)
			{
				Vector3 d = ba.transform.position - bb.transform.position, e = ba.HalfExtents + bb.HalfExtents;
				return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
			}
			SphereCollider s = a as SphereCollider ?? (SphereCollider)b;
			BoxCollider box = a as BoxCollider ?? (BoxCollider)b;
			Vector3 p = s.transform.position - box.transform.position, h = box.HalfExtents;
			Vector3 closest = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
			return Vector3.Distance(p, closest) <= s.WorldRadius;
		}
	}
}

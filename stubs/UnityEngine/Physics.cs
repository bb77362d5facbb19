// Stand-in for Unity's physics, written from what the project calls: rigidbodies moved by gravity,
// forces and drag, axis-aligned box colliders that push bodies out, trigger messages and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Force and Impulse exist here; Unity also has Acceleration and VelocityChange.
	/// </summary>
	public enum ForceMode { Force = 0, Impulse = 1 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float drag, angularDrag;
		public bool useGravity = true;
		Vector3 pushed;
		bool sleeping;

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		// Force acts over one 0.02 s step; Impulse changes the velocity at once.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// There is no mass here, so both modes act as if the mass were 1; Unity divides by the
			// body's mass.
			pushed += mode == ForceMode.Impulse ? force : force * 0.02f;
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(rotation * force, mode); }
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }

		internal void Integrate(float dt)
		{
			if (useGravity) velocity += Physics.gravity * dt;
			velocity = (velocity + pushed) * Mathf.Clamp(1 - drag * dt, 0, 1);
			angularVelocity *= Mathf.Clamp(1 - angularDrag * dt, 0, 1);
			pushed = Vector3.zero;
			transform.position += velocity * dt;
			if (angularVelocity != Vector3.zero) rotation = Quaternion.Euler(angularVelocity * (dt * 180 / (float)Math.PI)) * rotation;
		}

		internal bool Moves { get { return !sleeping; } }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }

		// An axis-aligned box from the position and scale; rotation is ignored.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = Vector3.Scale(s, Size);
				return new Bounds(transform.position + Vector3.Scale(s, Center), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class CapsuleCollider : Collider
	{
		public float height = 2;
		internal override Vector3 Size { get { return new Vector3(1, Math.Max(height, 1), 1); } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	/// <summary>
	/// Only normal and distance exist here; Unity's RaycastHit also gives the hit point and the
	/// collider, among others.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 normal;
		public float distance;
	}

	public static class Physics
	{
		internal static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static float Overlap(Bounds a, Bounds b, int axis) { return Math.Min(a.max[axis], b.max[axis]) - Math.Max(a.min[axis], b.min[axis]); }

		static bool Overlaps(Bounds a, Bounds b) { return Overlap(a, b, 0) > 0 && Overlap(a, b, 1) > 0 && Overlap(a, b, 2) > 0; }

		// One fixed step: move the bodies, push them out of solid colliders, then send trigger messages.
		internal static void Simulate()
		{
			List<Collider> colliders = Engine.Active(typeof(Collider)).ConvertAll(c => (Collider)c);
			List<Rigidbody> owners = colliders.ConvertAll(c => c.attachedRigidbody);
			foreach (Component c in Engine.Active(typeof(Rigidbody)))
			{
				Rigidbody body = (Rigidbody)c;
				if (!body.Moves) continue;
				body.Integrate(0.02f);
				for (int i = 0; i < colliders.Count; i++)
				{
					if (colliders[i].isTrigger || owners[i] != body) continue;
					for (int j = 0; j < colliders.Count; j++)
						if (!colliders[j].isTrigger && owners[j] != body) PushOut(body, colliders[i], colliders[j]);
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = owners[i], rb = owners[j];
					if (!(a.isTrigger || b.isTrigger) || ra == rb || !Overlaps(a.bounds, b.bounds)) continue;
					(Collider, Collider) pair = a.id < b.id ? (a, b) : (b, a);
					now.Add(pair);
					Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
				}
			}
			foreach ((Collider, Collider) pair in touching)
				if (!now.Contains(pair) && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
					Tell(pair, "OnTriggerExit");
			touching = now;
		}

		static void Tell((Collider a, Collider b) pair, string message)
		{
			pair.a.gameObject.SendMessage(message, pair.b);
			pair.b.gameObject.SendMessage(message, pair.a);
		}

		// Moves the body out of the other collider along the axis of least overlap, losing the
		// velocity that points into it.
		static void PushOut(Rigidbody body, Collider own, Collider other)
		{
			Bounds a = own.bounds, b = other.bounds;
			if (!Overlaps(a, b)) return;
			int axis = 0;
			for (int k = 1; k < 3; k++)
				if (Overlap(a, b, k) < Overlap(a, b, axis)) axis = k;
			float side = a.center[axis] < b.center[axis] ? -1 : 1;
			Vector3 move = Vector3.zero;
			move[axis] = side * Overlap(a, b, axis);
			body.transform.position += move;
			Vector3 v = body.velocity;
			if (v[axis] * side < 0) v[axis] = 0;
			body.velocity = v;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Component c in Engine.Active(typeof(Collider)))
			{
				Collider collider = (Collider)c;
				if (collider.isTrigger) continue;
				Bounds b = collider.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int nearAxis = 0;
				for (int k = 0; k < 3; k++)
				{
					float o = ray.origin[k], d = ray.direction[k];
					if (Math.Abs(d) < 1e-8f)
					{
						if (o < b.min[k] || o > b.max[k]) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (b.min[k] - o) / d, t2 = (b.max[k] - o) / d;
					if (Math.Min(t1, t2) > near)
					{
						near = Math.Min(t1, t2);
						nearAxis = k;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				// A ray that starts inside a collider does not hit it.
				if (near < 0 || near > far || near > maxDistance || (found && near >= hitInfo.distance)) continue;
				Vector3 normal = Vector3.zero;
				normal[nearAxis] = ray.direction[nearAxis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit { normal = normal, distance = near };
				found = true;
			}
			return found;
		}
	}
}

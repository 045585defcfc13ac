// Stand-in for the Unity engine: a plain physics. Rigidbodies move by their velocity, colliders are
// boxes (their size, or the transform's scale) tested by their world bounds, and overlaps send the
// trigger and collision messages. NavMeshAgent walks straight to its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t is not null; t = t.parent) {
					Rigidbody body = t.gameObject.GetComponent<Rigidbody> ();
					if (body is not null)
						return body;
				}
				return null;
			}
		}

		internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 BoxSize { get { return Vector3.one; } }

		public Bounds bounds
		{
			get {
				Bounds b = new Bounds (transform.TransformPoint (BoxCenter), Vector3.zero);
				Vector3 h = BoxSize * 0.5f;
				for (int i = 0; i < 8; i++)
					b.Encapsulate (transform.TransformPoint (BoxCenter + new Vector3 ((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
				return b;
			}
		}

		public bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			float d;
			if (!bounds.IntersectRay (ray, out d) || d > distance)
				return false;
			hitInfo = new RaycastHit { collider = this, point = ray.GetPoint (d), distance = d };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 BoxCenter { get { return center; } }
		internal override Vector3 BoxSize { get { return size; } }
	}

	public class WheelCollider : Collider
	{
		public float rpm { get; set; }
		public float steerAngle { get; set; }
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool useGravity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce (Vector3 force) { AddForce (force, ForceMode.Force); }

		public void AddForce (Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				force = force / mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
				force = force * Time.deltaTime;
			velocity += force;
		}

		public void AddTorque (Vector3 torque) { angularVelocity += torque / mass * Time.deltaTime; }

		public void WakeUp () { }

		internal void Move (float dt)
		{
			if (isKinematic || (constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition)
				return;
			if (useGravity)
				velocity += Physics.gravity * dt;
			velocity = velocity * Math.Max (0f, 1f - drag * dt);
			transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 0f && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation)
				transform.rotation = Quaternion.AngleAxis (angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collision
	{
		internal Collision (Collider other, Vector3 relativeVelocity)
		{
			collider = other;
			this.relativeVelocity = relativeVelocity;
		}

		public Collider collider { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0f, -9.81f, 0f);
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool> ();

		internal static List<Collider> Colliders ()
		{
			List<Collider> found = new List<Collider> ();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed)
							found.Add ((Collider)c);
			return found;
		}

		public static void IgnoreCollision (Collider collider1, Collider collider2) { IgnoreCollision (collider1, collider2, true); }

		public static void IgnoreCollision (Collider collider1, Collider collider2, bool ignore)
		{
			if (ignore) {
				ignored.Add ((collider1, collider2));
				ignored.Add ((collider2, collider1));
			} else {
				ignored.Remove ((collider1, collider2));
				ignored.Remove ((collider2, collider1));
			}
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Colliders ().FindAll (c => c.bounds.SqrDistance (position) <= radius * radius).ToArray ();
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) { return SphereCast (ray.origin, 0f, ray.direction, out hitInfo, maxDistance); }

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return SphereCast (origin, 0f, direction, out hitInfo, maxDistance); }

		public static bool SphereCast (Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			Ray ray = new Ray (origin, direction);
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders ()) {
				Bounds b = c.bounds;
				b.Expand (radius * 2f);
				float d;
				// As in Unity, a collider the cast starts inside is not hit.
				if (b.IntersectRay (ray, out d) && d > 0f && d <= distance && d < best) {
					best = d;
					hitInfo = new RaycastHit { collider = c, point = ray.GetPoint (d), distance = d };
				}
			}
			return hitInfo.collider is not null;
		}

		// One physics step: bodies move, then overlaps that start, last or end send their messages.
		internal static void Step (float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Rigidbody body in go.GetComponents<Rigidbody> ())
						body.Move (dt);
			List<Collider> all = Colliders ();
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra is null && rb is null || ReferenceEquals (ra, rb) || ReferenceEquals (a.gameObject, b.gameObject) || ignored.Contains ((a, b)))
						continue;
					if (!a.bounds.Intersects (b.bounds))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now [(a, b)] = trigger;
					Vector3 relative = (ra is null ? Vector3.zero : ra.velocity) - (rb is null ? Vector3.zero : rb.velocity);
					string message = (trigger ? "OnTrigger" : "OnCollision") + (touching.ContainsKey ((a, b)) ? "Stay" : "Enter");
					Send (a, b, message, trigger, relative);
				}
			foreach (KeyValuePair<(Collider, Collider), bool> pair in touching)
				if (!now.ContainsKey (pair.Key) && pair.Key.Item1 && pair.Key.Item2)
					Send (pair.Key.Item1, pair.Key.Item2, pair.Value ? "OnTriggerExit" : "OnCollisionExit", pair.Value, Vector3.zero);
			touching = now;
		}

		static void Send (Collider a, Collider b, string message, bool trigger, Vector3 relative)
		{
			Deliver (a, message, trigger ? (object)b : new Collision (b, relative));
			Deliver (b, message, trigger ? (object)a : new Collision (a, -relative));
		}

		static void Deliver (Collider to, string message, object arg)
		{
			if (!to || !to.gameObject.activeInHierarchy)
				return;
			to.gameObject.SendMessage (message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = to.attachedRigidbody;
			if (body is not null && !ReferenceEquals (body.gameObject, to.gameObject))
				body.gameObject.SendMessage (message, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset ()
		{
			ignored.Clear ();
			touching.Clear ();
			gravity = new Vector3 (0f, -9.81f, 0f);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 target;

		public float speed = 3.5f;
		public float stoppingDistance;
		public bool hasPath { get; private set; }
		public Vector3 velocity { get; private set; }
		public Vector3 destination { get { return target; } set { SetDestination (value); } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance (transform.position, target) : 0f; } }

		public bool SetDestination (Vector3 target)
		{
			this.target = target;
			hasPath = true;
			return true;
		}

		public void Stop () { hasPath = false; velocity = Vector3.zero; }

		internal void Move (float dt)
		{
			if (!hasPath || !enabled)
				return;
			Vector3 from = transform.position, to = Vector3.MoveTowards (from, target, speed * dt);
			velocity = dt > 0f ? (to - from) / dt : Vector3.zero;
			transform.position = to;
			if ((to - from).sqrMagnitude > 0f)
				transform.rotation = Quaternion.LookRotation (to - from);
			if (Vector3.Distance (to, target) <= Math.Max (stoppingDistance, 1E-4f)) {
				hasPath = false;
				velocity = Vector3.zero;
			}
		}
	}
}

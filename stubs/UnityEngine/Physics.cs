// Stand-in for the Unity engine: a plain physics. Rigidbodies move by their velocity, colliders are
// boxes (their size, or the transform's scale) tested by their world bounds, and overlaps send the
// trigger and collision messages the scripts handle. NavMeshAgent walks straight to its destination.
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

		internal virtual Vector3 BoxSize { get { return Vector3.one; } }

		public Bounds bounds
		{
			get {
				Bounds b = new Bounds (transform.position, Vector3.zero);
				Vector3 h = BoxSize * 0.5f;
				for (int i = 0; i < 8; i++)
					b.Encapsulate (transform.TransformPoint (new Vector3 ((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
				return b;
			}
		}

		public bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			float d;
			if (!bounds.IntersectRay (ray, out d) || d > distance)
				return false;
			hitInfo = new RaycastHit { collider = this, point = ray.GetPoint (d) };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 BoxSize { get { return size; } }
	}

	public class WheelCollider : Collider
	{
		/// <summary>
		/// Always 0 here because nothing sets it, while Unity reports the wheel's current rotation
		/// speed.
		/// </summary>
		public float rpm { get; }
		public float steerAngle { get; set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce (Vector3 force) { AddForce (force, ForceMode.Force); }

		// A mass of 1: a force adds itself to the velocity over a second, the other modes at once.
		public void AddForce (Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Force ? force * Time.deltaTime : force;
		}

		public void AddTorque (Vector3 torque) { angularVelocity += torque * Time.deltaTime; }

		/// <summary>
		/// Empty, since bodies in this physics never sleep.
		/// </summary>
		public void WakeUp () { }

		internal void Move (float dt)
		{
			if (isKinematic || (constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition)
				return;
			transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 0f && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation)
				transform.rotation = Quaternion.AngleAxis (angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collision
	{
		internal Collision (Collider other) { collider = other; }

		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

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

		public static void IgnoreCollision (Collider collider1, Collider collider2)
		{
			ignored.Add ((collider1, collider2));
			ignored.Add ((collider2, collider1));
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			// Tests the sphere against each collider's axis-aligned world bounds rather than its
			// shape, so a rotated box reaches farther than it would in Unity.
			return Colliders ().FindAll (c => c.bounds.SqrDistance (position) <= radius * radius).ToArray ();
		}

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
					hitInfo = new RaycastHit { collider = c, point = ray.GetPoint (d) };
				}
			}
			return hitInfo.collider is not null;
		}

		// One physics step: bodies move, then overlaps send the messages the scripts handle: a trigger
		// overlap OnTriggerEnter as it starts and OnTriggerStay while it lasts, a collision
		// OnCollisionEnter as it starts.
		internal static void Step (float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Rigidbody body in go.GetComponents<Rigidbody> ())
						body.Move (dt);
			List<Collider> all = Colliders ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra is null && rb is null || ReferenceEquals (ra, rb) || ReferenceEquals (a.gameObject, b.gameObject) || ignored.Contains ((a, b)))
						continue;
					if (!a.bounds.Intersects (b.bounds))
						continue;
					now.Add ((a, b));
					bool staying = touching.Contains ((a, b));
					if (a.isTrigger || b.isTrigger) {
						Deliver (a, staying ? "OnTriggerStay" : "OnTriggerEnter", b);
						Deliver (b, staying ? "OnTriggerStay" : "OnTriggerEnter", a);
					} else if (!staying) {
						Deliver (a, "OnCollisionEnter", new Collision (b));
						Deliver (b, "OnCollisionEnter", new Collision (a));
					}
				}
			// A pair that stops overlapping just drops out of the set: no OnTriggerExit,
			// OnCollisionStay or OnCollisionExit is ever sent, unlike Unity.
			touching = now;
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
		}
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 target;

		public float speed = 3.5f;
		public bool hasPath { get; private set; }
		public Vector3 destination { get { return target; } }

		public bool SetDestination (Vector3 target)
		{
			this.target = target;
			hasPath = true;
			return true;
		}

		internal void Move (float dt)
		{
			if (!hasPath || !enabled)
				return;
			Vector3 from = transform.position, to = Vector3.MoveTowards (from, target, speed * dt);
			transform.position = to;
			if ((to - from).sqrMagnitude > 0f)
				transform.rotation = Quaternion.LookRotation (to - from);
			if (Vector3.Distance (to, target) <= 1E-4f)
				hasPath = false;
		}
	}
}

// Stand-in for the Unity engine: the transform hierarchy, with local and world position, rotation
// and scale composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }

		public Vector3 position
		{
			get { return parentTransform is null ? localPos : parentTransform.TransformPoint (localPos); }
			set { localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 lossyScale { get { return parentTransform is null ? localScl : Vector3.Scale (parentTransform.lossyScale, localScl); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild (int index) { return children [index]; }

		/// <summary>
		/// This walks a copy of the child list, so children added, removed or reparented inside a
		/// foreach do not shift the loop; Unity's enumerator reads the children by index as it
		/// goes.
		/// </summary>
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals (newParent, parentTransform))
				return;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			bool was = go.activeInHierarchy;
			if (parentTransform is not null)
				parentTransform.children.RemoveAll (c => ReferenceEquals (c, this));
			parentTransform = newParent;
			if (newParent is not null)
				newParent.children.Add (this);
			if (worldPositionStays) {
				position = p;
				rotation = r;
				Vector3 ps = newParent is null ? Vector3.one : newParent.lossyScale;
				localScl = new Vector3 (Div (s.x, ps.x), Div (s.y, ps.y), Div (s.z, ps.z));
			}
			if (was != go.activeInHierarchy)
				Engine.ActivationChanged (go, was);
		}

		internal void Copy (Transform from)
		{
			localPos = from.localPos;
			localRot = from.localRot;
			localScl = from.localScl;
		}

		internal void AttachRaw (Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add (this);
		}

		internal void DetachRaw ()
		{
			if (parentTransform is not null)
				parentTransform.children.RemoveAll (c => ReferenceEquals (c, this));
			parentTransform = null;
		}

		static float Div (float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformPoint (Vector3 p)
		{
			for (Transform t = this; t is not null; t = t.parentTransform)
				p = t.localPos + t.localRot * Vector3.Scale (t.localScl, p);
			return p;
		}

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			if (parentTransform is not null)
				p = parentTransform.InverseTransformPoint (p);
			Vector3 q = Quaternion.Inverse (localRot) * (p - localPos);
			return new Vector3 (Div (q.x, localScl.x), Div (q.y, localScl.y), Div (q.z, localScl.z));
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public void Translate (Vector3 translation) { Translate (translation, Space.Self); }

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection (translation);
		}

		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z), Space.Self); }

		public void Rotate (Vector3 eulerAngles) { Rotate (eulerAngles, Space.Self); }

		public void Rotate (Vector3 eulerAngles, Space relativeTo) { Turn (Quaternion.Euler (eulerAngles), relativeTo); }

		public void Rotate (Vector3 axis, float angle) { Turn (Quaternion.AngleAxis (angle, axis), Space.Self); }

		void Turn (Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRot = localRot * q;
			else
				rotation = q * rotation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation (direction, Vector3.up);
		}

		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.children.Find (c => c.go.name == part);
				if (t is null)
					return null;
			}
			return t;
		}

		public Transform FindChild (string name) { return Find (name); }
	}
}

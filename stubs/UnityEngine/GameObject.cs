// Stand-in for the Unity engine: game objects, their components, activation, tags and lookup.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;
		string tagName = "Untagged";

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool register)
		{
			this.name = name;
			Attach (typeof (Transform));
			if (register)
				Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject gameObject { get { return this; } }

		// As in Unity, an empty tag is not a defined tag.
		public string tag {
			get { return tagName; }
			// Any other non-empty string is accepted here, whereas Unity throws for a tag that is
			// not defined in the project's tag list.
			set { if (string.IsNullOrEmpty (value)) throw new ArgumentException ("Tag: " + value + " is not defined."); tagName = value; }
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get {
				Transform parent = transform.parent;
				return active && !destroyed && (parent is null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive (bool value)
		{
			if (active == value || destroyed)
				return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActivationChanged (this, was);
		}

		internal void SetActiveRaw (bool value) { active = value; }

		public bool CompareTag (string tag) { return tagName == tag; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		internal Component Attach (Type type)
		{
			Component c;
			Engine.constructing = this;
			try {
				c = (Component)Activator.CreateInstance (type, true);
			} finally {
				Engine.constructing = null;
			}
			c.go = this;
			components.Add (c);
			return c;
		}

		public Component AddComponent (Type type)
		{
			Component c = Attach (type);
			if (c is MonoBehaviour && activeInHierarchy)
				Engine.Wake ((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }

		public T[] GetComponents<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					found.Add ((T)c);
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] found = GetComponentsInChildren<T> (false);
			return found.Length > 0 ? found [0] : null;
		}

		public T[] GetComponentsInChildren<T> () where T : Component { return GetComponentsInChildren<T> (false); }

		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component
		{
			List<T> found = new List<T> ();
			Collect (this, includeInactive, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			found.AddRange (go.GetComponents<T> ());
			foreach (Transform child in go.transform.children.ToArray ())
				Collect (child.gameObject, includeInactive, found);
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray ())
					if (c is MonoBehaviour && !c.destroyed)
						received |= Engine.Call ((MonoBehaviour)c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.objects.ToArray ())
				if (go.activeInHierarchy && Engine.PathMatches (go.transform, name))
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// A tag that no object carries gives an empty array here, whereas Unity throws when
			// the tag is not defined in the project.
			return Engine.objects.FindAll (go => go.tagName == tag && go.activeInHierarchy).ToArray ();
		}
	}
}

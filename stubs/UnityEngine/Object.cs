// Stand-in for the Unity engine: the base of every engine object, with Unity's null semantics
// (a destroyed object compares equal to null and converts to false), and the attributes and enums
// the scripts use.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = NextId ();
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static int NextId () { return ++nextId; }

		static bool Dead (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static implicit operator bool (Object o) { return !Dead (o); }

		public static bool operator == (Object a, Object b)
		{
			if (Dead (a) || Dead (b))
				return Dead (a) && Dead (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object other)
		{
			if (other == null)
				return destroyed;
			Object o = other as Object;
			return o is not null && this == o;
		}

		public override int GetHashCode () { return id; }

		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		public static void Destroy (Object obj, float t)
		{
			if (obj)
				Engine.ScheduleDestroy (obj, t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component)
				go = ((Component)target).gameObject;
			if (go)
				go.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType (Type type)
		{
			Object[] found = Engine.Find (type, true);
			return found.Length > 0 ? found [0] : null;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }

		public static Object[] FindObjectsOfType (Type type) { return Engine.Find (type, false); }

		public static T[] FindObjectsOfType<T> () where T : Object { return Array.ConvertAll (FindObjectsOfType (typeof (T)), o => (T)o); }

		public static Object Instantiate (Object original) { return Engine.Clone (original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone (original, position, rotation);
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// min and max are not kept here, while Unity's RangeAttribute stores them in its min and
		/// max fields.
		/// </summary>
		public RangeAttribute (float min, float max) { }
	}

	public enum Space { World, Self }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum ForceMode { Force, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints { FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public enum RuntimePlatform { IPhonePlayer, Android }

	/// <summary>
	/// Members are numbered from 0 here, not with Unity's key code values, so casts to or from int
	/// differ.
	/// </summary>
	public enum KeyCode { Escape, Space, F, S, W, UpArrow, DownArrow, RightArrow, LeftArrow }
}

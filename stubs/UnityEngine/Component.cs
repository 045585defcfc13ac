// Stand-in for the Unity engine: components, behaviours and scripts (MonoBehaviour) with Invoke and
// coroutines, and the yield instructions coroutines wait on.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public Component () { go = Engine.constructing; }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go is null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public override string name
		{
			get { return go is null ? base.name : go.name; }
			set { if (go is null) base.name = value; else go.name = value; }
		}

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }

		public bool CompareTag (string tag) { return go.CompareTag (tag); }
		public T GetComponent<T> () where T : Component { return go.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return go.GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component { return go.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName) { go.SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { go.SendMessage (methodName, null, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour && ((MonoBehaviour)this).awoken && go is not null && go.activeInHierarchy && !destroyed)
					Engine.Call ((MonoBehaviour)this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) { Engine.AddInvoke (this, methodName, time); }

		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (i => ReferenceEquals (i.owner, this) && i.method == methodName); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartRoutine (this, routine, null); }

		public Coroutine StartCoroutine (string methodName)
		{
			IEnumerator routine = Engine.CallMethod (this, methodName, null, false) as IEnumerator;
			// A name that matches no method gives null here with nothing logged, while Unity logs
			// an error that the coroutine couldn't be started.
			return routine == null ? null : Engine.StartRoutine (this, routine, methodName);
		}

		public void StopCoroutine (string methodName) { Engine.StopRoutines (c => ReferenceEquals (c.owner, this) && c.method == methodName); }

		public void StopAllCoroutines () { Engine.StopRoutines (c => ReferenceEquals (c.owner, this)); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object waitingFor;
		internal int frame;
		internal float until;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }
}

// Stand-in for the Unity engine: the host driver. A test or the example plays the engine's part:
// Step runs one frame, Run steps frames for a while, Reset starts over. Scripts get Unity's calls by
// reflection (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy) with
// Invoke timers and coroutines resumed in Unity's order within the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class InvokeCall
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall> ();
		static readonly List<Coroutine> routines = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static GameObject constructing;
		static bool endOfFrame;

		// Exceptions thrown by scripts the engine called: logged as Unity does, and kept for the host.
		public static readonly List<Exception> Errors = new List<Exception> ();

		// Raised by Reset once the engine is clear, so the other stand-ins drop what they recorded.
		public static event Action Resetting;

		public static void Step (float seconds = 1f / 60f)
		{
			EndFrameWork ();
			Time.Advance (seconds);
			foreach (MonoBehaviour m in Behaviours ())
				if (!m.started && m.enabled && m.awoken && m.gameObject.activeInHierarchy) {
					m.started = true;
					IEnumerator routine = CallMethod (m, "Start", null, false) as IEnumerator;
					if (routine != null)
						StartRoutine (m, routine, "Start");
				}
			if (Time.deltaTime > 0f) {
				// FixedUpdate runs once per frame of nonzero length here, and physics steps by
				// that frame's own length, while Unity runs both on a fixed timestep, zero or more
				// times a frame.
				Broadcast ("FixedUpdate");
				Physics.Step (Time.deltaTime);
				Resume (c => c.waitingFor is WaitForFixedUpdate && Time.frameCount >= c.frame);
			}
			Broadcast ("Update");
			foreach (InvokeCall call in invokes.ToArray ())
				if (call.due <= Time.time && invokes.Contains (call)) {
					invokes.Remove (call);
					if (call.owner && call.owner.gameObject.activeInHierarchy)
						CallMethod (call.owner, call.method, null, false);
				}
			Resume (Ready);
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (NavMeshAgent agent in go.GetComponents<NavMeshAgent> ())
						agent.Move (Time.deltaTime);
			Broadcast ("LateUpdate");
			endOfFrame = true;
			Resume (c => c.waitingFor is WaitForEndOfFrame && Time.frameCount >= c.frame);
			endOfFrame = false;
			EndFrameWork ();
			Input.EndFrame ();
		}

		public static void Run (float seconds, float frame = 1f / 30f)
		{
			for (; seconds > 1E-05f; seconds -= frame)
				Step (Math.Min (frame, seconds));
		}

		public static void SendApplicationPause (bool paused)
		{
			foreach (MonoBehaviour m in Behaviours ())
				if (m.gameObject.activeInHierarchy)
					Call (m, "OnApplicationPause", paused);
		}

		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent is null)
					DestroyNow (go);
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			doomed.Clear ();
			Errors.Clear ();
			PlayerPrefs.DeleteAll ();
			Input.Reset ();
			Time.Reset ();
			Application.Reset ();
			Physics.Reset ();
			Random.seed = 0;
			Screen.width = 800;
			Screen.height = 480;
			if (Resetting != null)
				Resetting ();
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						found.Add ((MonoBehaviour)c);
			return found;
		}

		static void Broadcast (string message)
		{
			foreach (MonoBehaviour m in Behaviours ())
				if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy)
					CallMethod (m, message, null, false);
		}

		// Script calls by name, as Unity makes them: private methods too, with no argument or one.
		static MethodInfo Method (Type type, string name, bool hasArg)
		{
			MethodInfo found;
			if (methods.TryGetValue ((type, name + hasArg), out found))
				return found;
			for (Type t = type; found is null && t is not null && t != typeof (MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters ().Length <= 1 && (found is null || (mi.GetParameters ().Length == 1) == hasArg))
						found = mi;
			methods [(type, name + hasArg)] = found;
			return found;
		}

		internal static bool Call (MonoBehaviour m, string name, object arg)
		{
			if (Method (m.GetType (), name, arg != null) is null)
				return false;
			CallMethod (m, name, arg, arg != null);
			return true;
		}

		internal static object CallMethod (MonoBehaviour m, string name, object arg, bool hasArg)
		{
			MethodInfo mi = Method (m.GetType (), name, hasArg);
			if (mi is null)
				return null;
			try {
				return mi.Invoke (m, mi.GetParameters ().Length == 0 ? null : new object[] { arg });
			} catch (Exception e) {
				Exception thrown = e is TargetInvocationException ? e.InnerException : e;
				Errors.Add (thrown);
				Debug.LogException (thrown);
				return null;
			}
		}

		internal static void Wake (MonoBehaviour m)
		{
			if (!m.awoken) {
				m.awoken = true;
				CallMethod (m, "Awake", null, false);
			}
			if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy)
				CallMethod (m, "OnEnable", null, false);
		}

		// Called when go's activeInHierarchy may have changed; was is its value before.
		internal static void ActivationChanged (GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now)
				return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed) {
					MonoBehaviour m = (MonoBehaviour)c;
					if (now)
						Wake (m);
					else {
						if (m.awoken && m.enabled)
							CallMethod (m, "OnDisable", null, false);
						StopRoutines (r => ReferenceEquals (r.owner, m));
					}
				}
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					ActivationChanged (child.gameObject, was);
		}

		internal static void AddInvoke (MonoBehaviour owner, string method, float time)
		{
			invokes.Add (new InvokeCall { owner = owner, method = method, due = Time.time + time });
		}

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add (c);
			Advance (c);
			return c;
		}

		internal static void StopRoutines (Predicate<Coroutine> match)
		{
			foreach (Coroutine c in routines.FindAll (match))
				c.done = true;
			routines.RemoveAll (match);
		}

		static void Advance (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Errors.Add (e);
				Debug.LogException (e);
				more = false;
			}
			if (!more || c.done) {
				c.done = true;
				routines.Remove (c);
				return;
			}
			object wait = c.routine.Current;
			if (wait is IEnumerator)
				wait = StartRoutine (c.owner, (IEnumerator)wait, null);
			c.waitingFor = wait;
			c.frame = Time.frameCount + (wait is WaitForEndOfFrame && !endOfFrame ? 0 : 1);
			if (wait is WaitForSeconds)
				c.until = Time.time + ((WaitForSeconds)wait).seconds;
		}

		static bool Ready (Coroutine c)
		{
			if (c.waitingFor is Coroutine)
				return ((Coroutine)c.waitingFor).done;
			if (c.waitingFor is WaitForEndOfFrame || c.waitingFor is WaitForFixedUpdate || Time.frameCount < c.frame)
				return false;
			return !(c.waitingFor is WaitForSeconds) || Time.time >= c.until;
		}

		static void Resume (Predicate<Coroutine> ready)
		{
			foreach (Coroutine c in routines.ToArray ())
				if (!c.done && routines.Contains (c) && ready (c)) {
					if (c.owner && c.owner.gameObject.activeInHierarchy)
						Advance (c);
					else
						StopRoutines (r => ReferenceEquals (r, c));
				}
		}

		internal static void ScheduleDestroy (Object obj, float delay)
		{
			doomed.Add (new KeyValuePair<Object, float> (obj, Time.time + delay));
		}

		// Work left for the end of a frame (or queued between frames): due destroys and a scene load.
		static void EndFrameWork ()
		{
			List<KeyValuePair<Object, float>> due = doomed.FindAll (entry => entry.Value <= Time.time);
			doomed.RemoveAll (entry => entry.Value <= Time.time);
			foreach (KeyValuePair<Object, float> entry in due)
				DestroyNow (entry.Key);
			// A pending scene load here only destroys the root objects not kept across loads and
			// creates nothing, whereas Unity then builds the loaded scene's objects.
			if (Application.pendingLevel != null) {
				Application.pendingLevel = null;
				foreach (GameObject go in objects.ToArray ())
					if (go.transform.parent is null && !go.kept)
						DestroyNow (go);
			}
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go is null) {
				Component c = obj as Component;
				// Destroying a Transform is silently ignored here, while Unity refuses it with an
				// error and tells the caller to destroy the GameObject instead.
				if (c is Transform || c is null || c.go is null) {
					obj.destroyed = !(c is Transform);
					return;
				}
				Retire (c, c.go.activeInHierarchy);
				c.go.components.RemoveAll (x => ReferenceEquals (x, c));
				return;
			}
			if (go.activeInHierarchy)
				Deactivate (go);
			go.transform.DetachRaw ();
			Bury (go);
		}

		static void Deactivate (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && ((MonoBehaviour)c).enabled && !c.destroyed)
					CallMethod ((MonoBehaviour)c, "OnDisable", null, false);
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Deactivate (child.gameObject);
		}

		static void Bury (GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray ())
				Bury (child.gameObject);
			foreach (Component c in go.components.ToArray ())
				Retire (c, false);
			go.destroyed = true;
			objects.RemoveAll (x => ReferenceEquals (x, go));
		}

		static void Retire (Component c, bool disable)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m is not null) {
				if (disable && m.awoken && m.enabled)
					CallMethod (m, "OnDisable", null, false);
				if (m.awoken)
					CallMethod (m, "OnDestroy", null, false);
				StopRoutines (r => ReferenceEquals (r.owner, m));
				invokes.RemoveAll (i => ReferenceEquals (i.owner, m));
			}
			c.destroyed = true;
		}

		internal static Object[] Find (Type type, bool firstOnly)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy) {
					if (type.IsInstanceOfType (go))
						found.Add (go);
					else
						found.AddRange (go.components.FindAll (c => type.IsInstanceOfType (c) && !c.destroyed));
					if (firstOnly && found.Count > 0)
						break;
				}
			return found.ToArray ();
		}

		internal static bool PathMatches (Transform t, string path)
		{
			string[] parts = path.TrimStart ('/').Split ('/');
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t is null || t.name != parts [i])
					return false;
			return !path.StartsWith ("/") || t is null;
		}

		// Instantiate: copies the object with its children and each component's serialized fields
		// (references inside the copied hierarchy point at the copies), then wakes the copy.
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source is null) {
				// Any other object is copied member by member, so arrays, lists and other
				// reference fields stay shared with the original, whereas Unity's Instantiate
				// gives the copy its own serialized data.
				Object copy = (Object)original.GetType ().GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (original, null);
				copy.id = Object.NextId ();
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject root = Structure (source, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			if (position.HasValue)
				root.transform.position = position.Value;
			if (rotation.HasValue)
				root.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is GameObject)
					objects.Add ((GameObject)pair.Value);
			if (source.activeSelf) {
				root.SetActiveRaw (false);
				root.SetActive (true);
			}
			return map [original];
		}

		static GameObject Structure (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name, false);
			copy.SetActiveRaw (false);
			copy.tag = source.tag;
			copy.transform.Copy (source.transform);
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
					map [c] = copy.Attach (c.GetType ());
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = Structure (child.gameObject, map);
				childCopy.transform.AttachRaw (copy.transform);
				childCopy.SetActiveRaw (child.gameObject.activeSelf);
			}
			return copy;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool engineField = t.Namespace == "UnityEngine";
					bool serialized = f.IsPublic && !f.IsDefined (typeof (NonSerializedAttribute), false) || f.IsDefined (typeof (SerializeField), false);
					if ((engineField || serialized) && !f.IsInitOnly && !typeof (Delegate).IsAssignableFrom (f.FieldType))
						f.SetValue (to, CopyValue (f.GetValue (from), map));
				}
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o is not null)
				return map.TryGetValue (o, out Object mapped) ? mapped : o;
			Array array = value as Array;
			if (array is not null) {
				Array copy = (Array)array.Clone ();
				if (array.Rank == 1)
					for (int i = 0; i < array.Length; i++)
						copy.SetValue (CopyValue (array.GetValue (i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list is not null && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list)
					copy.Add (CopyValue (item, map));
				return copy;
			}
			// Any other reference value, such as an instance of a serializable class or a
			// dictionary, stays shared with the original here, whereas Unity's Instantiate gives
			// the copy its own serialized class instances and does not carry over types it cannot
			// serialize.
			return value;
		}
	}
}

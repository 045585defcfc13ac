// Stand-in for the LeanTween tweening library: tweens run on the engine's frames, driven by one
// hidden runner object kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour {

	static LeanTween runner;
	static List<LTDescr> tweens = new List<LTDescr> ();

	static LeanTween ()
	{
		Engine.Resetting += tweens.Clear;
	}

	void Update ()
	{
		foreach (LTDescr d in tweens.ToArray ()) {
			if (!tweens.Contains (d))
				continue;
			if (d.gameObject == null)
				tweens.Remove (d);
			else if (d.Step (d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime)) {
				tweens.Remove (d);
				d.Finish ();
			}
		}
	}

	static LTDescr Add (GameObject gameObject, LTDescr.Prop prop, int axis, Vector3 to, float time)
	{
		if (runner == null) {
			GameObject go = new GameObject ("LeanTween");
			DontDestroyOnLoad (go);
			runner = go.AddComponent<LeanTween> ();
		}
		LTDescr d = new LTDescr (gameObject, prop, axis, to, time);
		tweens.Add (d);
		return d;
	}

	public static void cancel (GameObject gameObject)
	{
		tweens.RemoveAll (d => d.gameObject == gameObject);
	}

	public static LTDescr move (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Prop.Position, -1, to, time);
	}

	public static LTDescr moveY (GameObject gameObject, float to, float time)
	{
		return Add (gameObject, LTDescr.Prop.Position, 1, new Vector3 (0, to, 0), time);
	}

	public static LTDescr moveLocal (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Prop.LocalPosition, -1, to, time);
	}

	public static LTDescr moveLocalX (GameObject gameObject, float to, float time)
	{
		return Add (gameObject, LTDescr.Prop.LocalPosition, 0, new Vector3 (to, 0, 0), time);
	}

	public static LTDescr moveLocalY (GameObject gameObject, float to, float time)
	{
		return Add (gameObject, LTDescr.Prop.LocalPosition, 1, new Vector3 (0, to, 0), time);
	}

	public static LTDescr rotate (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Prop.Rotation, -1, to, time);
	}

	public static LTDescr rotateY (GameObject gameObject, float to, float time)
	{
		return Add (gameObject, LTDescr.Prop.Rotation, 1, new Vector3 (0, to, 0), time);
	}

	public static LTDescr rotateLocal (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Prop.LocalRotation, -1, to, time);
	}

	public static LTDescr scale (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Prop.Scale, -1, to, time);
	}

	public static LTDescr scaleX (GameObject gameObject, float to, float time)
	{
		return Add (gameObject, LTDescr.Prop.Scale, 0, new Vector3 (to, 0, 0), time);
	}

	public static LTDescr value (GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		LTDescr d = Add (gameObject, LTDescr.Prop.Value, 0, new Vector3 (to, 0, 0), time);
		d.onUpdate = callOnUpdate;
		d.from = new Vector3 (from, 0, 0);
		return d;
	}
}

// Stand-in for the iTween tweening library: MoveTo adds a mover to the object that runs on the
// engine's frames (game time) and removes itself at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	// Only linear is used by the game, so moves run at an even speed.
	public enum EaseType { linear }

	Vector3 from, to;
	float time, passed;
	bool isLocal;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h [args [i]] = args [i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		MoveTo (target, Hash ("position", position, "time", time));
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Stop (target);
		iTween t = target.AddComponent<iTween> ();
		t.isLocal = args.ContainsKey ("islocal") && (bool)args ["islocal"];
		t.from = t.isLocal ? target.transform.localPosition : target.transform.position;
		t.to = (Vector3)args ["position"];
		t.time = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1f;
	}

	public static void Stop (GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween> ()) {
			t.enabled = false;
			Destroy (t);
		}
	}

	void Update ()
	{
		passed += Time.deltaTime;
		float r = time > 0 ? Mathf.Clamp01 (passed / time) : 1f;
		Vector3 p = from + (to - from) * r;
		if (isLocal)
			transform.localPosition = p;
		else
			transform.position = p;
		if (r >= 1f) {
			enabled = false;
			Destroy (this);
		}
	}
}

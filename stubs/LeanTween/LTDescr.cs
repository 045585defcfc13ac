// Stand-in for the LeanTween tweening library: one running tween and its settings.
using System;
using UnityEngine;

public class LTDescr {

	internal enum Prop { Position, LocalPosition, Rotation, LocalRotation, Scale, Value }

	internal GameObject gameObject;
	internal Action<float> onUpdate;
	internal Vector3 from;
	internal bool useEstimatedTime;
	Prop prop;
	int axis; // -1 all axes, 0 x only, 1 y only
	Vector3 to;
	float time, delay, passed;
	bool started, pingPong, back;
	LeanTweenType ease = LeanTweenType.linear;
	Action onComplete;
	Action<object> onCompleteObject;

	internal LTDescr (GameObject gameObject, Prop prop, int axis, Vector3 to, float time)
	{
		this.gameObject = gameObject;
		this.prop = prop;
		this.axis = axis;
		this.to = to;
		this.time = time;
	}

	public LTDescr setDelay (float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setEase (LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setLoopPingPong ()
	{
		pingPong = true;
		return this;
	}

	public LTDescr setUseEstimatedTime (bool useEstimatedTime)
	{
		this.useEstimatedTime = useEstimatedTime;
		return this;
	}

	public LTDescr setOnComplete (Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnComplete (Action<object> onComplete)
	{
		onCompleteObject = onComplete;
		return this;
	}

	// Advances the tween by dt seconds; true once it has reached its end.
	internal bool Step (float dt)
	{
		if (delay > 0) {
			delay -= dt;
			if (delay > 0)
				return false;
			dt = -delay;
		}
		if (!started && prop != Prop.Value)
			from = Get ();
		started = true;
		passed += dt;
		float r = time > 0 ? Mathf.Clamp01 (passed / time) : 1f;
		Set (from + (to - from) * Ease (back ? 1f - r : r));
		if (r < 1f)
			return false;
		if (!pingPong)
			return true;
		passed = 0;
		back = !back;
		return false;
	}

	internal void Finish ()
	{
		if (onComplete != null)
			onComplete ();
		if (onCompleteObject != null)
			onCompleteObject (null);
	}

	float Ease (float t)
	{
		switch (ease) {
		case LeanTweenType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow (2f, -10f * t);
		case LeanTweenType.easeInQuart:
			return t * t * t * t;
		case LeanTweenType.easeOutCubic:
			return 1f - (1f - t) * (1f - t) * (1f - t);
		}
		// Ease types other than these three run linearly in this stub, unlike LeanTween, which
		// gives each ease type its own curve.
		return t;
	}

	Vector3 Get ()
	{
		Transform t = gameObject.transform;
		switch (prop) {
		case Prop.Position:
			return t.position;
		case Prop.LocalPosition:
			return t.localPosition;
		case Prop.Rotation:
			return t.eulerAngles;
		case Prop.LocalRotation:
			return t.localEulerAngles;
		}
		return t.localScale;
	}

	void Set (Vector3 v)
	{
		if (prop == Prop.Value) {
			onUpdate (v.x);
			return;
		}
		if (axis >= 0) {
			Vector3 c = Get ();
			if (axis == 0)
				c.x = v.x;
			else
				c.y = v.y;
			v = c;
		}
		Transform t = gameObject.transform;
		switch (prop) {
		case Prop.Position:
			t.position = v;
			break;
		case Prop.LocalPosition:
			t.localPosition = v;
			break;
		case Prop.Rotation:
			t.eulerAngles = v;
			break;
		case Prop.LocalRotation:
			t.localEulerAngles = v;
			break;
		default:
			t.localScale = v;
			break;
		}
	}
}

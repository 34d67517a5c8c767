// Replacement for the iTween tweening library (not its code): a small tweener written from this
// game's calls. A tween is a component on the target that moves its value frame by frame on scaled
// time after its "delay", over "time" seconds; keys match whatever their case; easing is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutElastic }
	public enum LoopType { none, loop }

	string method;
	Hashtable args;
	float elapsed, delay, duration;
	Vector3 from, to;
	System.Random shake;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString ().ToLower ()] = args[i + 1];
		return table;
	}

	static float Number (Hashtable args, string key, float fallback)
	{
		return args.Contains (key) ? Convert.ToSingle (args[key]) : fallback;
	}

	static Vector3 Axes (Hashtable args, string key, Vector3 current)
	{
		if (args.Contains (key)) return args[key] is Transform ? ((Transform)args[key]).position : (Vector3)args[key];
		return new Vector3 (Number (args, "x", current.x), Number (args, "y", current.y), Number (args, "z", current.z));
	}

	// A new tween of the same kind replaces the one running on the target.
	static iTween Launch (GameObject target, string method, Hashtable args, Vector3 from, Vector3 to)
	{
		foreach (iTween running in target.GetComponents<iTween> ())
			if (running.method == method) DestroyImmediate (running);
		iTween tween = target.AddComponent<iTween> ();
		tween.method = method;
		tween.args = args;
		tween.delay = Number (args, "delay", 0);
		tween.duration = Number (args, "time", 1);
		tween.from = from;
		tween.to = to;
		return tween;
	}

	public static void ValueTo (GameObject target, Hashtable args)
	{
		Launch (target, "value", args, new Vector3 (Number (args, "from", 0), 0), new Vector3 (Number (args, "to", 0), 0));
	}
	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, "move", args, target.transform.position, Axes (args, "position", target.transform.position));
	}
	public static void MoveAdd (GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.localPosition;
		Launch (target, "moveadd", args, start, start + Axes (args, "amount", Vector3.zero));
	}
	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, "scale", args, target.transform.localScale, Axes (args, "scale", target.transform.localScale));
	}
	public static void ScaleFrom (GameObject target, Hashtable args)
	{
		Vector3 end = target.transform.localScale, start = Axes (args, "scale", end);
		target.transform.localScale = start;
		Launch (target, "scale", args, start, end);
	}
	public static void PunchScale (GameObject target, Hashtable args)
	{
		Vector3 rest = target.transform.localScale;
		Launch (target, "punchscale", args, rest, rest + Axes (args, "amount", Vector3.zero));
	}
	public static void ShakeRotation (GameObject target, Hashtable args)
	{
		Vector3 rest = target.transform.localEulerAngles;
		Launch (target, "shakerotation", args, rest, Axes (args, "amount", Vector3.zero)).shake = new System.Random (0);
	}
	public static void Stop (GameObject target)
	{
		foreach (iTween running in target.GetComponents<iTween> ()) DestroyImmediate (running);
	}

	void Update ()
	{
		if ((delay -= Time.deltaTime) > 0) return;
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01 (elapsed / duration) : 1;
		Apply (t);
		if (t < 1) return;
		if ((LoopType)(args["looptype"] ?? LoopType.none) == LoopType.loop)
		{
			elapsed = 0;
			Apply (0);
			return;
		}
		Destroy (this);
		// Only "value" tweens send oncomplete here, and "move", "scale", "punch" and "shake"
		// tweens end silently. iTween sends oncomplete at the end of every kind of tween.
		if (method == "value") Message ("oncomplete", "oncompletetarget", null);
	}

	void Apply (float t)
	{
		Vector3 v = Vector3.Lerp (from, to, t);
		// Punch and shake swing about where they started and come to rest there.
		float swing = Mathf.Clamp01 (1 - t) * (float)Math.Sin (t * Math.PI * 6);
		switch (method)
		{
		case "value": Message ("onupdate", "onupdatetarget", v.x); break;
		case "move": transform.position = v; break;
		case "moveadd": transform.localPosition = v; break;
		case "scale": transform.localScale = v; break;
		case "punchscale": transform.localScale = from + (to - from) * swing; break;
		case "shakerotation":
			transform.localEulerAngles = from + (t < 1 ? Vector3.Scale (to, new Vector3 (Rand (), Rand (), Rand ())) * (1 - t) : Vector3.zero);
			break;
		}
	}

	float Rand () { return (float)shake.NextDouble () * 2 - 1; }

	void Message (string key, string targetKey, object value)
	{
		if (!args.Contains (key)) return;
		GameObject receiver = args[targetKey] as GameObject ?? gameObject;
		receiver.SendMessage (args[key].ToString (), value, SendMessageOptions.DontRequireReceiver);
	}
}

// Stand-in for iTween, the tweening library the scripts call, which NuGet does not serve: after
// "delay" it moves, turns or scales the axes named ("x", "y", "z") from their current values to the
// given ones over "time" in game time, then sends "oncomplete". Only the members the scripts call.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>Any tween without "easetype" eases in and out too.</summary>
	public enum EaseType { linear, easeInOutCubic }

	Hashtable args;
	string kind;
	float elapsed;
	Vector3 from;
	bool running;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Get(string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

	Vector3 Current
	{
		get {
			bool local = Equals(args["islocal"], true);
			if (kind == "scale")
				return transform.localScale;
			if (kind == "rotate")
				return local ? transform.localEulerAngles : transform.eulerAngles;
			return local ? transform.localPosition : transform.position;
		}
		set {
			bool local = Equals(args["islocal"], true);
			if (kind == "scale")
				transform.localScale = value;
			else if (kind == "rotate" && local)
				transform.localEulerAngles = value;
			else if (kind == "rotate")
				transform.eulerAngles = value;
			else if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0);
		if (elapsed < delay)
			return;
		if (!running) {
			from = Current;
			running = true;
		}
		float t = Math.Min(1, (elapsed - delay) / Get("time", 1));
		float eased = Equals(args["easetype"], EaseType.linear) ? t : t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
		Vector3 to = new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
		Current = t < 1 ? from + (to - from) * eased : to;
		if (t < 1)
			return;
		Destroy(this);
		if (args.Contains("oncomplete"))
			((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}
}

// Stand-in for iTween (the tweening library): MoveTo, MoveFrom and RotateTo, each a component on
// the object that moves it over game time in Update and removes itself when done. Every ease type
// is run as linear; on-complete callbacks are accepted and not called.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutBack, easeInOutBack, easeInBounce, easeOutBounce, easeInElastic, easeInOutElastic, easeInOutSine }
	public enum LoopType { none, loop, pingPong }

	const float Epsilon = 1e-4f;

	/// <summary>False pauses the tween. A blank component (one the scene did not start) has no
	/// type and never moves anything.</summary>
	public bool isRunning;
	/// <summary>"move" or "rotate"; null on a blank component.</summary>
	public string type;
	/// <summary>"to" or "from".</summary>
	public string method;
	public float time, delay;
	public EaseType easeType;
	public LoopType loopType;

	Hashtable args;
	bool started;
	float elapsed;
	Vector3 from, to;
	bool setX, setY, setZ;

	/// <summary>A table from key/value pairs: Hash("x", 3, "time", 0.5f).</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		if (args.Length % 2 != 0) Debug.LogError("iTween.Hash needs key/value pairs, got " + args.Length + " arguments");
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves to a world position: "position", or "x", "y", "z" each alone.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }

	/// <summary>Jumps to the given position and moves back to where the object was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }

	/// <summary>Turns eulerAngles.z to the given "z".</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }

	/// <summary>Stops and removes every tween on the object.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (var tween in TweensOn(target)) Destroy(tween);
	}

	static List<iTween> TweensOn(GameObject target)
	{
		var found = new List<iTween>();
		foreach (var c in target.components.ToArray())
		{
			var tween = c as iTween;
			if (tween != null) found.Add(tween);
		}
		return found;
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		if (target == null) { Debug.LogError("iTween." + (type == "move" ? "Move" : "Rotate") + (method == "to" ? "To" : "From") + " on a missing object"); return; }
		var keys = new Hashtable();
		if (args != null)
			foreach (DictionaryEntry e in args) keys[Convert.ToString(e.Key).ToLowerInvariant()] = e.Value;

		var tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.method = method;
		tween.args = keys;
		tween.delay = Number(keys, "delay", 0);
		tween.easeType = Choice(keys, "easetype", EaseType.linear);
		tween.loopType = Choice(keys, "looptype", LoopType.none);
		tween.isRunning = true;
		if (tween.delay <= 0)
		{
			tween.Begin();
			tween.Advance();
		}
	}

	static float Number(Hashtable keys, string key, float fallback)
	{
		return keys.Contains(key) ? Convert.ToSingle(keys[key]) : fallback;
	}

	static T Choice<T>(Hashtable keys, string key, T fallback) where T : struct
	{
		if (!keys.Contains(key)) return fallback;
		object value = keys[key];
		if (value is T) return (T)value;
		T parsed;
		return Enum.TryParse(Convert.ToString(value), true, out parsed) ? parsed : fallback;
	}

	void Update()
	{
		if (type == null || !isRunning) return;
		elapsed += Time.deltaTime;
		if (!started)
		{
			if (elapsed + Epsilon < delay) return;
			elapsed = Mathf.Max(0, elapsed - delay);
			Begin();
		}
		Advance();
	}

	/// <summary>Reads the start value now, after the delay, and replaces a running tween of the
	/// same kind on the object.</summary>
	void Begin()
	{
		started = true;
		foreach (var other in TweensOn(gameObject))
			if (other != this && other.started && other.type == type) Destroy(other);

		if (type == "rotate")
		{
			from = new Vector3(0, 0, transform.eulerAngles.z);
			to = new Vector3(0, 0, Number(args, "z", from.z));
			setZ = true;
		}
		else
		{
			Vector3 current = transform.position;
			Vector3 given = current;
			if (args.Contains("position"))
			{
				given = (Vector3)args["position"];
				setX = setY = setZ = true;
			}
			if (args.Contains("x")) { given.x = Number(args, "x", 0); setX = true; }
			if (args.Contains("y")) { given.y = Number(args, "y", 0); setY = true; }
			if (args.Contains("z")) { given.z = Number(args, "z", 0); setZ = true; }
			if (method == "from") { from = given; to = current; }
			else { from = current; to = given; }
		}

		float speed = Number(args, "speed", 0);
		time = args.Contains("speed") && speed > 0 ? Vector3.Distance(from, to) / speed : Number(args, "time", 1);
	}

	/// <summary>Puts the object where the elapsed time says; at the end, loops, turns back or
	/// removes the tween.</summary>
	void Advance()
	{
		if (time > 0 && elapsed + Epsilon < time)
		{
			Apply(elapsed / time);
			return;
		}
		Apply(1);
		if (loopType == LoopType.none || time <= 0)
		{
			Destroy(this);
			return;
		}
		elapsed = Mathf.Max(0, elapsed - time);
		if (loopType == LoopType.pingPong)
		{
			Vector3 end = to;
			to = from;
			from = end;
		}
	}

	void Apply(float t)
	{
		Vector3 v = t >= 1 ? to : from + (to - from) * t;
		if (type == "rotate")
		{
			Vector3 angles = transform.eulerAngles;
			angles.z = v.z;
			transform.eulerAngles = angles;
			return;
		}
		Vector3 p = transform.position;
		if (setX) p.x = v.x;
		if (setY) p.y = v.y;
		if (setZ) p.z = v.z;
		transform.position = p;
	}
}

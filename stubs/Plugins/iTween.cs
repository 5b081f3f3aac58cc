// Stand-in for the iTween plug-in: MoveBy and RotateBy tween an object by an amount over time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 amount;
	private bool rotate;
	private float time = 1.0f;
	private float delay;
	private string easeType = "easeOutExpo";
	private string loopType = "none";
	private float elapsed;
	private Vector3 start;
	private bool started;
	private bool forward = true;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, 1.0f).rotate = false;
	}

	// The amounts are fractions of a full turn.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, 360.0f).rotate = true;
	}

	/// <summary>
	/// Only x, y, z, time, delay, easeType and loopType are read; other iTween keys such as
	/// oncomplete are ignored.
	/// </summary>
	private static iTween Launch(GameObject target, Hashtable args, float scale)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.amount = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)) * scale;
		tween.time = Get(args, "time", 1.0f);
		tween.delay = Get(args, "delay", 0);
		if (args.Contains("easeType"))
			tween.easeType = args["easeType"].ToString();
		if (args.Contains("loopType"))
			tween.loopType = args["loopType"].ToString();
		return tween;
	}

	private static float Get(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		if (elapsed < delay && !started)
		{
			elapsed += Time.deltaTime;
			return;
		}
		if (!started)
		{
			start = rotate ? transform.eulerAngles : transform.position;
			started = true;
			elapsed = 0;
		}
		elapsed += Time.deltaTime;
		float p = Mathf.Clamp01(elapsed / time);
		Vector3 value = start + amount * Ease(forward ? p : 1 - p);
		if (rotate)
			transform.eulerAngles = value;
		else
			transform.position = value;
		if (p < 1)
			return;
		elapsed = 0;
		if (loopType == "pingPong")
			forward = !forward;
		else if (loopType != "loop")
			Destroy(this);
	}

	private float Ease(float t)
	{
		if (t <= 0 || t >= 1)
			return Mathf.Clamp01(t);
		// Only these three curves are computed; any other ease name moves linearly, unlike iTween,
		// which has a curve for each.
		switch (easeType)
		{
			case "easeInOutExpo":
				return t < 0.5f ? 0.5f * Mathf.Pow(2, 20 * t - 10) : 1 - 0.5f * Mathf.Pow(2, 10 - 20 * t);
			case "easeOutExpo":
				return 1 - Mathf.Pow(2, -10 * t);
			case "easeInOutBack":
				float s = 1.70158f * 1.525f;
				t *= 2;
				if (t < 1)
					return 0.5f * (t * t * ((s + 1) * t - s));
				t -= 2;
				return 0.5f * (t * t * ((s + 1) * t + s) + 2);
			default:
				return t;
		}
	}
}

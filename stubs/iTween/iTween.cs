// Stand-in for iTween's MoveTo along a named iTweenPath: the object moves through the path's
// nodes (by distance along them) over "time" scaled seconds, with a linear ease or a spring ease
// that overshoots and settles at the end; "orienttopath" turns it along its motion. A new MoveTo
// replaces the running one. Stop() ends every tween, Stop(go) the tweens on one object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring }

	Vector3[] nodes;
	float duration, elapsed;
	EaseType ease;
	bool orient;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3[] path = args["path"] as Vector3[];
		if (target == null || path == null || path.Length == 0)
		{
			Debug.LogError("iTween MoveTo: no path to follow.");
			return;
		}
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.nodes = path;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
		tween.orient = args["orienttopath"] is bool b && b;
	}

	public static void Stop()
	{
		foreach (GameObject go in EngineLoop.objects.ToArray()) Stop(go);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) DestroyImmediate(tween);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Vector3 before = transform.position;
		transform.position = PointAt(Eased(t));
		if (orient && (transform.position - before).sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(transform.position - before);
		if (t >= 1f) Destroy(this);
	}

	float Eased(float t)
	{
		if (ease == EaseType.linear) return t;
		// Overshoots the end and settles on it: damped by (1 - t)^2.
		float s = 1f - t;
		return 1f - s * s * Mathf.Cos(2.5f * Mathf.PI * t);
	}

	// The point at fraction f of the path's length; beyond 0..1 it goes on along the end segments.
	Vector3 PointAt(float f)
	{
		if (nodes.Length == 1) return nodes[0];
		float total = 0;
		for (int i = 1; i < nodes.Length; i++) total += Vector3.Distance(nodes[i - 1], nodes[i]);
		float d = f * total;
		for (int i = 1; i < nodes.Length; i++)
		{
			float seg = Vector3.Distance(nodes[i - 1], nodes[i]);
			if (d <= seg || i == nodes.Length - 1) return Vector3.LerpUnclamped(nodes[i - 1], nodes[i], seg > 0 ? d / seg : 1f);
			d -= seg;
		}
		return nodes[nodes.Length - 1];
	}
}

// Stand-in for iTween, the tweening library, and its iTweenPath: each tween runs as a component on its
// target, by Time.deltaTime, with the keys that the game passes (in either case).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInBounce,
		easeOutBounce,
		easeInOutBack,
		easeInOutExpo
	}

	string kind;
	Hashtable args;
	Vector3 from, to, moved;
	Vector3[] path;
	float time = 1, delay, elapsed;
	EaseType ease;
	bool begun, back;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for(int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Launch(target, "moveadd", args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "moveto", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scaleto", args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotateto", args);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if(args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if(args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		// A missing easetype gives linear in this stub, unlike iTween, whose default ease is
		// easeOutExpo.
		object ease = args["easetype"];
		if(ease is EaseType) tween.ease = (EaseType)ease;
		else if(ease == null || !Enum.TryParse(ease.ToString(), out tween.ease)) tween.ease = EaseType.linear;
	}

	// Reads the start values once the delay is over.
	void Begin()
	{
		begun = true;
		if(kind == "moveadd")
		{
			to = transform.rotation * (Vector3)args["amount"];
		}
		else if(kind == "moveto")
		{
			from = transform.position;
			if(args.Contains("path"))
			{
				List<Vector3> points = new List<Vector3> { from };
				points.AddRange((Vector3[])args["path"]);
				path = points.ToArray();
			}
			else to = (Vector3)args["position"];
		}
		else if(kind == "scaleto")
		{
			from = transform.localScale;
			to = (Vector3)args["scale"];
		}
		else
		{
			from = transform.rotation.eulerAngles;
			to = (Vector3)args["rotation"];
		}
	}

	void Update()
	{
		if(!begun)
		{
			delay -= Time.deltaTime;
			if(delay > 0) return;
			Begin();
		}
		elapsed = Mathf.Min(time, elapsed + Time.deltaTime);
		float f = Ease(elapsed / time);
		Apply(back ? 1 - f : f);
		if(elapsed < time) return;
		if(args["looptype"] as string == "pingPong")
		{
			back = !back;
			elapsed = 0;
			return;
		}
		enabled = false;
		if(args.Contains("oncomplete"))
		{
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage((string)args["oncomplete"]);
		}
	}

	void Apply(float f)
	{
		if(kind == "scaleto") transform.localScale = Vector3.Lerp(from, to, f);
		else if(kind == "moveadd")
		{
			// Added step by step, so the object still moves with its parent.
			transform.position += to * f - moved;
			moved = to * f;
		}
		else if(kind == "rotateto") transform.rotation = new Quaternion { eulerAngles = Vector3.Lerp(from, to, f) };
		else if(path == null) transform.position = Vector3.Lerp(from, to, f);
		else
		{
			Vector3 before = transform.position;
			// The path runs along straight segments in this stub, unlike iTween, which curves
			// through the nodes on a Catmull-Rom spline.
			transform.position = PointOnPath(f);
			Vector3 d = transform.position - before;
			if(args["orienttopath"] is bool && (bool)args["orienttopath"] && d.magnitude > 0)
			{
				transform.rotation = Quaternion.Euler(-(float)Math.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
			}
		}
	}

	// The point at fraction f of the path's length, along straight lines between the nodes.
	Vector3 PointOnPath(float f)
	{
		float length = 0;
		for(int i = 1; i < path.Length; i++) length += (path[i] - path[i - 1]).magnitude;
		float left = Mathf.Min(Mathf.Max(f, 0), 1) * length;
		for(int i = 1; i < path.Length; i++)
		{
			float piece = (path[i] - path[i - 1]).magnitude;
			if(left <= piece && piece > 0) return Vector3.Lerp(path[i - 1], path[i], left / piece);
			left -= piece;
		}
		return path[path.Length - 1];
	}

	float Ease(float t)
	{
		const float s = 1.70158f * 1.525f;
		switch(ease)
		{
			case EaseType.easeOutBounce:
				return Bounce(t);
			case EaseType.easeInBounce:
				return 1 - Bounce(1 - t);
			case EaseType.easeInOutBack:
				t *= 2;
				if(t < 1) return 0.5f * t * t * ((s + 1) * t - s);
				t -= 2;
				return 0.5f * (t * t * ((s + 1) * t + s) + 2);
			case EaseType.easeInOutExpo:
				if(t == 0 || t == 1) return t;
				return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
			default:
				return t;
		}
	}

	static float Bounce(float t)
	{
		if(t < 1 / 2.75f) return 7.5625f * t * t;
		if(t < 2 / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if(t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}

public class iTweenPath : MonoBehaviour
{
	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	void Awake()
	{
		paths[pathName] = this;
	}

	public static Vector3[] GetPath(string requestedName)
	{
		// Names match exactly and an unknown one throws here, while iTweenPath lowercases the
		// name, logs an unknown one and gives null.
		return paths[requestedName].nodes;
	}
}

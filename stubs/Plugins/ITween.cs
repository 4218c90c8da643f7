// Stand-in for iTween (Bob Berkebile, pixelplacement): each tween is an iTween component on its object that runs
// over game time (Time.deltaTime): position (world, or local with "islocal"), local scale or a float value, after
// "delay", over "time", eased by "easetype" (easeOutExpo when not given), once or with "looptype" loop/pingPong.
// While it runs it sends "onupdate" (a value tween sends its value) to "onupdatetarget"; at the end it sends
// "oncomplete" with "oncompleteparams" to "oncompletetarget" (both default to the tweened object). A move or scale
// tween that starts takes over from a running one of the same kind on that object.
using UnityEngine;
using System;
using System.Collections;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, MoveFrom, Scale, Value }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	bool isLocal, started, stopped, reverse;
	Vector3 from, to;
	float fromValue, toValue;
	const float Slack = 1e-4f;	// frame times may add up to a hair less than the sum

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void Init(GameObject target) { }

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.Stop();
		}
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

	public static void MoveFrom(GameObject target, Vector3 position, float time) {
		Launch(target, Kind.MoveFrom, Hash("position", position, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	static void Launch(GameObject target, Kind kind, Hashtable given) {
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.args = new Hashtable();
		foreach (DictionaryEntry e in given) {
			tween.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		tween.time = tween.Float("time", 1f);
		tween.delay = tween.Float("delay", 0f);
		tween.isLocal = tween.args["islocal"] is bool && (bool)tween.args["islocal"];
		tween.easeType = tween.Option("easetype", EaseType.easeOutExpo);
		tween.loopType = tween.Option("looptype", LoopType.none);
		if (tween.delay <= 0f) {
			tween.Begin();
		}
	}

	float Float(string key, float def) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : def;
	}

	T Option<T>(string key, T def) where T : struct {
		object v = args[key];
		if (v is T) {
			return (T)v;
		}
		T parsed;
		return v is string && System.Enum.TryParse((string)v, true, out parsed) ? parsed : def;
	}

	Vector3 Position {
		get { return isLocal ? transform.localPosition : transform.position; }
		set { if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	// The target: "position" (a point or a Transform's), or the current value with "x"/"y"/"z" replaced.
	Vector3 Target(Vector3 current, string whole) {
		object w = args[whole];
		if (w is Vector3) {
			return (Vector3)w;
		}
		if (w is Transform) {
			Transform tr = (Transform)w;
			return kind == Kind.Scale ? tr.localScale : isLocal ? tr.localPosition : tr.position;
		}
		return new Vector3(Float("x", current.x), Float("y", current.y), Float("z", current.z));
	}

	void Begin() {
		started = true;
		if (kind != Kind.Value) {
			foreach (iTween other in GetComponents<iTween>()) {
				if (other != this && other.started && !other.stopped && other.Same(kind)) {
					other.Stop();
				}
			}
		}
		switch (kind) {
		case Kind.Move:
			from = Position;
			to = Target(from, "position");
			break;
		case Kind.MoveFrom:
			to = Position;
			from = Target(to, "position");
			Position = from;
			break;
		case Kind.Scale:
			from = transform.localScale;
			to = Target(from, "scale");
			break;
		case Kind.Value:
			fromValue = Float("from", 0f);
			toValue = Float("to", 0f);
			break;
		}
	}

	bool Same(Kind k) {
		return (kind == Kind.Scale) == (k == Kind.Scale) && kind != Kind.Value;
	}

	void Stop() {
		stopped = true;
		Destroy(this);
	}

	protected void Update() {
		if (stopped) {
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed + Slack < delay) {
			return;
		}
		if (!started) {
			Begin();
		}
		float t = time > 0f ? (elapsed - delay) / time : 1f;
		bool end = t + Slack >= 1f;
		Apply(end ? 1f : Ease(t));
		if (!end) {
			return;
		}
		if (loopType == LoopType.none) {
			stopped = true;
			Destroy(this);
			Send("oncomplete", args["oncompleteparams"]);
			return;
		}
		elapsed = time > 0f ? elapsed - time : delay;
		if (loopType == LoopType.pingPong) {
			reverse = !reverse;
		}
	}

	float Ease(float t) {
		return easeType == EaseType.linear ? t : 1f - Mathf.Pow(2f, -10f * t);
	}

	void Apply(float p) {
		if (reverse) {
			p = 1f - p;
		}
		if (kind == Kind.Value) {
			float v = fromValue + (toValue - fromValue) * p;
			Send("onupdate", v);
			return;
		}
		Vector3 v3 = from + (to - from) * p;
		if (kind == Kind.Scale) {
			transform.localScale = v3;
		} else {
			Position = v3;
		}
		Send("onupdate", args["onupdateparams"]);
	}

	void Send(string key, object arg) {
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) {
			return;
		}
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) {
			target = gameObject;
		}
		target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
}

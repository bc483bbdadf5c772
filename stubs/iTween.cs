// Stand-in for the iTween tween library: each tween is an iTween component on the tweened object, advanced in its Update.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {

	// Every tween not yet ended or stopped, so Stop and the same-kind check can find them.
	static List<iTween> running = new List<iTween>();

	string kind;
	string tweenName;
	Hashtable args;
	float time = 1f;
	float delay;
	float waited;
	float elapsed;
	string ease = "linear";
	string loopType = "none";
	bool started;
	bool done;

	bool hx, hy, hz;
	Vector3 amount;
	Vector3 from, to;
	float lastEase;
	float fromValue, toValue;
	List<Renderer> renderers = new List<Renderer>();
	List<float> startAlphas = new List<float>();
	Vector3 shakeOffset, shakeBefore, shakeAfter;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch("ValueTo", target, args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch("MoveTo", target, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch("MoveBy", target, args); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch("ScaleBy", target, args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch("RotateBy", target, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch("ShakePosition", target, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch("FadeTo", target, args); }

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch("MoveFrom", target, args);
		if (t != null) {
			t.to = target.transform.position;
			t.from = t.Masked(t.to, t.amount);
			target.transform.position = t.from;
		}
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch("ScaleFrom", target, args);
		if (t != null) {
			t.to = target.transform.localScale;
			t.from = t.Masked(t.to, t.amount);
			target.transform.localScale = t.from;
		}
	}

	public static void Stop(GameObject target)
	{
		StopWhere(target, null);
	}

	public static void StopByName(GameObject target, string name)
	{
		StopWhere(target, name == null ? "" : name);
	}

	static void StopWhere(GameObject target, string name)
	{
		Prune();
		for (int i = running.Count - 1; i >= 0; i--) {
			iTween t = running[i];
			if (ReferenceEquals(t.gameObject, target) && (name == null || string.Equals(t.tweenName, name, System.StringComparison.OrdinalIgnoreCase))) {
				t.Kill();
			}
		}
	}

	static void Prune()
	{
		running.RemoveAll(t => t == null);
	}

	static iTween Launch(string kind, GameObject target, Hashtable raw)
	{
		if (target == null) {
			return null;
		}
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry d in raw) {
			a[d.Key.ToString().ToLower()] = d.Value;
		}
		Prune();
		for (int i = running.Count - 1; i >= 0; i--) {
			iTween old = running[i];
			if (ReferenceEquals(old.gameObject, target) && old.kind == kind) {
				if (SameArgs(old.args, a)) {
					return null;
				}
				old.Kill();
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = a;
		t.tweenName = a.ContainsKey("name") ? a["name"].ToString() : null;
		t.time = Num(a, "time", 1f);
		t.delay = Num(a, "delay", 0f);
		// Without an easetype this stub eases linearly; iTween's default ease is easeOutExpo.
		t.ease = a.ContainsKey("easetype") ? a["easetype"].ToString().ToLower() : "linear";
		t.loopType = a.ContainsKey("looptype") ? a["looptype"].ToString().ToLower() : "none";
		t.hx = a.ContainsKey("x");
		t.hy = a.ContainsKey("y");
		t.hz = a.ContainsKey("z");
		// Only x, y and z are read here; iTween's position, path, speed and islocal keys have no
		// effect in this stub.
		t.amount = new Vector3(Num(a, "x", 0f), Num(a, "y", 0f), Num(a, "z", 0f));
		t.fromValue = Num(a, "from", 0f);
		t.toValue = Num(a, "to", 0f);
		running.Add(t);
		return t;
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) {
			return false;
		}
		foreach (DictionaryEntry d in a) {
			if (!b.ContainsKey(d.Key) || !object.Equals(d.Value, b[d.Key])) {
				return false;
			}
		}
		return true;
	}

	static float Num(Hashtable a, string key, float fallback)
	{
		if (!a.ContainsKey(key) || a[key] == null) {
			return fallback;
		}
		return System.Convert.ToSingle(a[key]);
	}

	Vector3 Masked(Vector3 current, Vector3 value)
	{
		if (hx) { current.x = value.x; }
		if (hy) { current.y = value.y; }
		if (hz) { current.z = value.z; }
		return current;
	}

	void Update()
	{
		if (done) {
			return;
		}
		// A copy made by Instantiate of an object with a running tween is a tween too.
		if (!running.Exists(t => ReferenceEquals(t, this))) {
			running.Add(this);
		}
		float dt = Time.deltaTime;
		if (!started) {
			waited += dt;
			if (waited + 0.0001f < delay) {
				return;
			}
			dt = waited > delay ? waited - delay : 0f;
			started = true;
			Begin();
			Call("onstart", false, 0f);
			if (done) {
				return;
			}
		}
		elapsed += dt;
		float p;
		bool end = false;
		if (time <= 0.0001f) {
			p = 1f;
			end = true;
		} else if (loopType == "loop") {
			elapsed = elapsed % time;
			p = elapsed / time;
		} else if (loopType == "pingpong") {
			elapsed = elapsed % (2f * time);
			p = elapsed <= time ? elapsed / time : 2f - elapsed / time;
		} else if (elapsed + 0.0001f >= time) {
			p = 1f;
			end = true;
		} else {
			p = elapsed / time;
		}
		Apply(Ease(ease, p), end);
		if (end && !done) {
			done = true;
			running.Remove(this);
			Call("oncomplete", false, 0f);
			Destroy(this);
		}
	}

	// Takes the starting values once the delay is over.
	void Begin()
	{
		Transform tr = transform;
		if (kind == "MoveTo") {
			from = tr.position;
			to = Masked(from, amount);
		} else if (kind == "ScaleBy") {
			from = tr.localScale;
			to = new Vector3(from.x * (hx ? amount.x : 1f), from.y * (hy ? amount.y : 1f), from.z * (hz ? amount.z : 1f));
		} else if (kind == "RotateBy") {
			from = tr.localRotation.eulerAngles;
		} else if (kind == "ShakePosition") {
			shakeOffset = Vector3.zero;
			shakeBefore = tr.position;
			shakeAfter = shakeBefore;
		} else if (kind == "FadeTo") {
			foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>()) {
				if (r != null && r.material != null) {
					renderers.Add(r);
					startAlphas.Add(r.material.color.a);
				}
			}
		}
	}

	void Apply(float e, bool end)
	{
		Transform tr = transform;
		if (kind == "ValueTo") {
			Call("onupdate", true, fromValue + (toValue - fromValue) * e);
			return;
		}
		if (kind == "MoveTo" || kind == "MoveFrom") {
			tr.position = Masked(tr.position, from + (to - from) * e);
		} else if (kind == "ScaleBy" || kind == "ScaleFrom") {
			tr.localScale = Masked(tr.localScale, from + (to - from) * e);
		} else if (kind == "MoveBy") {
			tr.position = tr.position + amount * (e - lastEase);
			lastEase = e;
		} else if (kind == "RotateBy") {
			Vector3 r = from + amount * (360f * e);
			tr.localRotation = Quaternion.Euler(r.x, r.y, r.z);
		} else if (kind == "ShakePosition") {
			Shake(!end);
		} else if (kind == "FadeTo") {
			float alpha = Num(args, "alpha", 1f);
			for (int i = 0; i < renderers.Count; i++) {
				if (renderers[i] != null && renderers[i].material != null) {
					Color c = renderers[i].material.color;
					c.a = startAlphas[i] + (alpha - startAlphas[i]) * e;
					renderers[i].material.color = c;
				}
			}
		}
		Call("onupdate", false, 0f);
	}

	// Takes the last offset off (exactly, if nothing else moved the object) and adds a new one.
	void Shake(bool again)
	{
		Vector3 pos = transform.position;
		if (pos.x == shakeAfter.x && pos.y == shakeAfter.y && pos.z == shakeAfter.z) {
			pos = shakeBefore;
		} else {
			pos = pos - shakeOffset;
		}
		shakeOffset = Vector3.zero;
		if (again) {
			// Each frame takes a fresh offset of the full amount, whereas iTween's ShakePosition
			// shrinks its shake as the tween runs.
			shakeOffset = new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
		}
		shakeBefore = pos;
		shakeAfter = pos + shakeOffset;
		transform.position = shakeAfter;
	}

	void Kill()
	{
		if (done) {
			return;
		}
		if (kind == "ShakePosition" && started && this != null) {
			Shake(false);
		}
		done = true;
		running.Remove(this);
		Destroy(this);
	}

	/// <summary>
	/// The onstartparams, onupdateparams and oncompleteparams keys are never read, so messages go
	/// out with no argument except ValueTo's value; iTween passes those params along.
	/// </summary>
	void Call(string key, bool withValue, float value)
	{
		string method = args[key] as string;
		if (method == null) {
			return;
		}
		GameObject target = gameObject;
		if (args.ContainsKey(key + "target")) {
			target = args[key + "target"] as GameObject;
		}
		if (target == null) {
			return;
		}
		if (withValue) {
			target.SendMessage(method, value);
		} else {
			target.SendMessage(method);
		}
	}

	/// <summary>
	/// Only these five curves are shaped: any other name, such as iTween's bounce or spring types,
	/// gives linear progress here, where iTween has a curve for each.
	/// </summary>
	static float Ease(string name, float t)
	{
		if (t <= 0f || t >= 1f) {
			return t;
		}
		switch (name) {
		case "easeinoutquad":
			return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(2f - 2f * t, 2f) / 2f;
		case "easeinoutquint":
			return t < 0.5f ? 16f * Mathf.Pow(t, 5f) : 1f - Mathf.Pow(2f - 2f * t, 5f) / 2f;
		case "easeinoutexpo":
			return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, 10f - 20f * t)) / 2f;
		case "easeoutelastic":
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
		case "easeinoutelastic":
			float s = Mathf.Sin((20f * t - 11.125f) * (2f * Mathf.PI / 4.5f));
			return t < 0.5f ? -Mathf.Pow(2f, 20f * t - 10f) * s / 2f : Mathf.Pow(2f, 10f - 20f * t) * s / 2f + 1f;
		}
		return t;
	}
}

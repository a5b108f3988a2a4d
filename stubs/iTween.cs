// Replaces iTween (a Unity store package): tweens a GameObject's position, scale or z rotation over time, as a
// script on that object, so that a tween runs only while its object is active and dies with it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	string mKind, mLoop, mEase, mOnComplete;
	Vector3 mFrom, mTo;
	float mTime, mDelay, mElapsed;
	GameObject mTarget;
	bool mDone;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Begin(target, "move", args, "to"); }
	public static void MoveBy(GameObject target, Hashtable args) { Begin(target, "move", args, "by"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Begin(target, "move", args, "from"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Begin(target, "scale", args, "by"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Begin(target, "scale", args, "from"); }
	///the amount is in whole turns
	public static void RotateBy(GameObject target, Hashtable args) { Begin(target, "rotate", args, "by"); }

	///tweens here hold only while their object is inactive and go on by themselves once it is active: nothing is left to resume
	public static void Resume(GameObject target) {}

	///a new tween replaces the one of the same kind running on the object
	static void Begin(GameObject target, string kind, Hashtable args, string mode) {
		foreach (Component c in target.components.ToArray()) {
			if (c is iTween old && old.mKind == kind) {
				old.mDone = true;
				Destroy(old);
			}
		}
		Vector3 now = Read(target.transform, kind);
		Vector3 goal = new Vector3(Axis(args, "x", now.x, kind, mode), Axis(args, "y", now.y, kind, mode), Axis(args, "z", now.z, kind, mode));
		iTween t = target.AddComponent<iTween>();
		t.mKind = kind;
		t.mFrom = mode == "from" ? goal : now;
		t.mTo = mode == "from" ? now : goal;
		if (mode == "from") Write(target.transform, kind, goal);
		t.mTime = args.Contains("time") ? Num(args, "time") : args.Contains("speed") ? (t.mTo - t.mFrom).magnitude / Num(args, "speed") : 1;
		t.mDelay = args.Contains("delay") ? Num(args, "delay") : 0;
		t.mLoop = (string)args["LoopType"] ?? "none";
		t.mEase = (string)args["EaseType"] ?? "linear";
		t.mOnComplete = (string)args["oncomplete"];
		t.mTarget = (GameObject)args["oncompletetarget"] ?? target;
	}

	///an absent axis is left alone
	static float Axis(Hashtable args, string axis, float now, string kind, string mode) {
		if (!args.Contains(axis)) return now;
		float v = Num(args, axis);
		if (mode != "by") return v;
		return kind == "scale" ? now * v : kind == "rotate" ? now + v * 360 : now + v;
	}

	static float Num(Hashtable args, string key) { return Convert.ToSingle(args[key]); }

	static Vector3 Read(Transform tr, string kind) { return kind == "move" ? tr.position : kind == "scale" ? tr.localScale : tr.eulerAngles; }

	static void Write(Transform tr, string kind, Vector3 v) {
		if (kind == "move") tr.position = v;
		else if (kind == "scale") tr.localScale = v;
		else tr.eulerAngles = v;
	}

	void Update() {
		if (mDone) return;
		mElapsed += Time.deltaTime;
		if (mElapsed < mDelay) return;
		float t = mTime <= 0 ? 1 : (mElapsed - mDelay) / mTime;
		if (mLoop == "loop") t %= 1;
		else if (mLoop == "pingPong") t = t % 2 > 1 ? 2 - t % 2 : t % 2;
		else if (t >= 1) {
			t = 1;
			mDone = true;
		}
		float e = mEase == "easeInQuad" ? t * t : mEase == "easeInOutQuart" ? (t < 0.5f ? 8 * t * t * t * t : 1 - 8 * (float)Math.Pow(1 - t, 4)) : t;
		Write(transform, mKind, mFrom + (mTo - mFrom) * e);
		if (mDone) {
			Destroy(this);
			if (mOnComplete != null) mTarget.SendMessage(mOnComplete);
		}
	}
}

// Replaces FingerGestures (a Unity store package): turns one finger's raw screen positions, fed by the host
// frame by frame, into finger down, drag and swipe events.
using System;
using UnityEngine;

public class FingerGestures {
	public enum SwipeDirection { LEFT, RIGHT, UP, DOWN }

	public static event Action<int, Vector2> OnFingerDown;
	public static event Action<int, Vector2, Vector2> OnFingerDragBegin;
	public static event Action<int, Vector2, Vector2> OnFingerDragMove;
	public static event Action<int, Vector2> OnFingerDragEnd;
	public static event Action<int, Vector2, SwipeDirection, float> OnFingerSwipe;

	///how far the finger moves before a drag begins; how far and how fast a swipe goes
	const float cDragThreshold = 0.5f, cSwipeDistance = 8f, cSwipeSpeed = 40f;
	static Vector2 sStart, sLast;
	static float sStartTime;
	static bool sDragging;

	public static void Down(Vector2 pos) {
		sStart = sLast = pos;
		sStartTime = Time.time;
		sDragging = false;
		// Finger index is always 0: this stub follows one finger, where FingerGestures reports
		// each finger by its index.
		if (OnFingerDown != null) OnFingerDown(0, pos);
	}

	public static void Move(Vector2 pos) {
		if (sDragging) {
			if (OnFingerDragMove != null) OnFingerDragMove(0, pos, pos - sLast);
		} else if ((pos - sStart).magnitude > cDragThreshold) {
			sDragging = true;
			if (OnFingerDragBegin != null) OnFingerDragBegin(0, pos, sStart);
		}
		sLast = pos;
	}

	public static void Up(Vector2 pos) {
		if (sDragging && OnFingerDragEnd != null) OnFingerDragEnd(0, pos);
		Vector2 d = pos - sStart;
		float speed = d.magnitude / Math.Max(Time.time - sStartTime, Player.cFrame);
		if (d.magnitude >= cSwipeDistance && speed >= cSwipeSpeed && OnFingerSwipe != null) {
			SwipeDirection dir = Math.Abs(d.x) >= Math.Abs(d.y) ? (d.x < 0 ? SwipeDirection.LEFT : SwipeDirection.RIGHT) : (d.y < 0 ? SwipeDirection.DOWN : SwipeDirection.UP);
			OnFingerSwipe(0, sStart, dir, speed);
		}
	}
}

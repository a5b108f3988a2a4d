/*
 * Passes the first finger's press and drag events from FingerGestures to the GameMain component on
 * the assigned camera object. Each screen position is converted to a 2D world point first. The
 * handlers are hooked when the object is enabled and removed in OnDestroy.
 */
using UnityEngine;

public class GameTouch : MonoBehaviour {
	
	///主摄像机
	public GameObject mMainCamera;
	///摄像机脚本
	private GameMain cGameMain;

	// Use this for initialization
	void OnEnable () {
		//获取摄像机脚本
		cGameMain = mMainCamera.GetComponent<GameMain>();
		FingerGestures.OnFingerDown += OnFingerDown;
    	FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
    	FingerGestures.OnFingerDragMove += OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
	}
	
	/// <summary>
	/// Only finger index 0 is forwarded, so a second finger cannot start its own press or drag.
	/// </summary>
	private void OnFingerDown(int fingerIndex, Vector2 fingerPos) {
		if(fingerIndex==0) {
			cGameMain.OnFingerDown(GetWorldPoint(fingerPos));
		}
	}
	
	private void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
    	if (fingerIndex == 0) {
    		cGameMain.OnFingerDragBegin(GetWorldPoint(fingerPos));
    	}
	}
	
	private void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos) {
		if (fingerIndex == 0) {
    		cGameMain.OnFingerDragEnd(GetWorldPoint(fingerPos));
    	}
	}
	private void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
		if (fingerIndex == 0) {
    		cGameMain.OnFingerDragMove(GetWorldPoint(fingerPos));
    	}
	}
	
	/// <summary>
	/// Uses Camera.main, not mMainCamera. The screen point is converted at depth 0, and only the x
	/// and y of the result are kept.
	/// </summary>
	private Vector2 GetWorldPoint(Vector2 point) {
		Camera camera = Camera.main;
		Vector3 temp = camera.ScreenToWorldPoint(new Vector3(point.x,point.y,0));
		return new Vector2(temp.x,temp.y);
	}
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	void OnDestroy() {
		FingerGestures.OnFingerDown -= OnFingerDown;
    	FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
    	FingerGestures.OnFingerDragMove -= OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
	}
}

using UnityEngine;

public class HomeTouch : MonoBehaviour {
	///游戏主脚本
	public GameObject mtk2dCamera;
	///游戏主控制脚本
	private HomeMain mHomeMain;

	// Use this for initialization
	void OnEnable () {
		//获取游戏主控制脚本
		mHomeMain = mtk2dCamera.GetComponent<HomeMain>();
		//触摸滑动事件
		FingerGestures.OnFingerSwipe += OnFingerSwipe;
	}
	
	/// <summary>
	/// A left swipe moves to the next page and a right swipe to the previous one. Pages are kept in
	/// the range 0 to 4.
	/// </summary>
	private void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {
        if(direction == FingerGestures.SwipeDirection.LEFT) {
			// Reads iLevelIndex, which is updated only after the page tween completes.
			if(mHomeMain.iLevelIndex < 4) {
				mHomeMain.MoveToLevelPage(mHomeMain.iLevelIndex+1);
			}
		}
		else if(direction == FingerGestures.SwipeDirection.RIGHT) {
			if(mHomeMain.iLevelIndex > 0) {
				mHomeMain.MoveToLevelPage(mHomeMain.iLevelIndex-1);
			}
		}
    }
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	void OnDestroy() {
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
	}
}

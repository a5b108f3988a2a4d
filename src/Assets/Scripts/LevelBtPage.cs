/*
 * Handles the home, back and forward buttons on a level page by asking HomeMain to slide to a page
 * chosen from this object's name. The names levels_bt_page1 to levels_bt_page4 stand for pages 1
 * to 4. With any other name, back and forward do nothing.
 */
using UnityEngine;

public class LevelBtPage : MonoBehaviour {
	///游戏主脚本
	public GameObject mtk2dCamera;
	///游戏主控制脚本
	private HomeMain mHomeMain;
	///Home按钮
	public GameObject btHome;
	///Back按钮
	public GameObject btBack;
	///Forward按钮
	public GameObject btForward;

	// Use this for initialization
	void Start () {
		mHomeMain = mtk2dCamera.GetComponent<HomeMain>();
		btHome.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		btBack.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		btForward.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
	}
	
	// Update is called once per frame
	void Update () {}
	
	private void OnButtonUpEvent(tk2dButton source) {
		if(btHome.GetComponent<tk2dButton>().Equals(source)) {
			mHomeMain.MoveToLevelPage(0);
		}
		else if(btBack.GetComponent<tk2dButton>().Equals(source)) {
			// Back moves one page left, for example page 3 to page 2, and page 1 returns home (0).
			switch(this.gameObject.name) {
			case "levels_bt_page1":
				mHomeMain.MoveToLevelPage(0);
				break;
			case "levels_bt_page2":
				mHomeMain.MoveToLevelPage(1);
				break;
			case "levels_bt_page3":
				mHomeMain.MoveToLevelPage(2);
				break;
			case "levels_bt_page4":
				mHomeMain.MoveToLevelPage(3);
				break;
			}
		}
		else if(btForward.GetComponent<tk2dButton>().Equals(source)) {
			// Forward moves one page right, and page 4 wraps around to home (0).
			switch(this.gameObject.name) {
			case "levels_bt_page1":
				mHomeMain.MoveToLevelPage(2);
				break;
			case "levels_bt_page2":
				mHomeMain.MoveToLevelPage(3);
				break;
			case "levels_bt_page3":
				mHomeMain.MoveToLevelPage(4);
				break;
			case "levels_bt_page4":
				mHomeMain.MoveToLevelPage(0);
				break;
			}
		}
	}
}

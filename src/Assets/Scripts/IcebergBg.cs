/*
 * Drives the end-of-level panel. Start hooks the buttons and starts the pulsing text and star
 * fly-in tweens. Init is called once with the result: it shows the win or lost art, sets up the
 * next-level controls, and reveals one, two or three stars with a sound. The forward button and
 * mOoverFram both advance the saved level index by one and load GamePage, but only when the next
 * level is unlocked. The menu and reload buttons load their scenes with no condition.
 */
using UnityEngine;

///胜利页面
public class IcebergBg : MonoBehaviour {
	
	///游戏下一关按钮
	public GameObject mBtForward;
	///主菜单按钮
	public GameObject nBtMenu;
	///游戏再来一次按钮
	public GameObject mBtReload;
	///点击继续下一关游戏文字
	public GameObject mGameNextText;
	
	///失败
	public GameObject mLost;
	///胜利
	public GameObject mWin;
	///星星1
	public GameObject mStar1;
	///星星2
	public GameObject mStar2;
	///星星3
	public GameObject mStar3;
	///星星4
	public GameObject mStar4;
	///星星5
	public GameObject mStar5;
	///星星6
	public GameObject mStar6;
	///星星飞出音效
	public GameObject mStarFly;
	/// <summary>
	/// A full-panel button; pressing it acts the same as the forward button.
	/// </summary>
	public GameObject mOoverFram;

	///是否已经解锁
	private bool isUnLock = true;
	///是否已经初始化
	private bool isInit;

	// Use this for initialization
	void Start () {
		mBtForward.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		nBtMenu.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		mBtReload.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		mOoverFram.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		//点击游戏文字变化
		iTween.ScaleBy(mGameNextText, iTween.Hash("x", 0.9, "y", 0.9, "LoopType", "pingPong", "time", 0.5f, "EaseType", "easeInQuad"));
		//星星飞入
		iTween.ScaleFrom(mStar1, iTween.Hash("x", 5, "y", 5, "LoopType", "none", "time", 0.5f, "EaseType", "easeInQuad"));
		// Stars 2 and 3, and star 5 in the two-star set, start their fly-in 0.5 s and 1 s later,
		// so the stars land one after another.
		iTween.MoveFrom(mStar2, iTween.Hash("z", -11, "LoopType", "none", "time", 0.0f, "delay", 0.5f, "EaseType", "easeInQuad"));
		iTween.ScaleFrom(mStar2, iTween.Hash("x", 5, "y", 5, "LoopType", "none", "time", 0.5f, "delay", 0.5f, "EaseType", "easeInQuad"));
		iTween.MoveFrom(mStar3, iTween.Hash("z", -11, "LoopType", "none", "time", 0.0f, "delay", 1f, "EaseType", "easeInQuad"));
		iTween.ScaleFrom(mStar3, iTween.Hash("x", 5, "y", 5, "LoopType", "none", "time", 0.5f, "delay", 1f, "EaseType", "easeInQuad"));
		iTween.ScaleFrom(mStar4, iTween.Hash("x", 5, "y", 5, "LoopType", "none", "time", 0.5f, "EaseType", "easeInQuad"));
		iTween.MoveFrom(mStar5, iTween.Hash("z", -11, "LoopType", "none", "time", 0.0f, "delay", 0.5f, "EaseType", "easeInQuad"));
		iTween.ScaleFrom(mStar5, iTween.Hash("x", 5, "y", 5, "LoopType", "none", "time", 0.5f, "delay", 0.5f, "EaseType", "easeInQuad"));
		iTween.ScaleFrom(mStar6, iTween.Hash("x", 5, "y", 5, "LoopType", "none", "time", 0.5f, "EaseType", "easeInQuad"));
	}
	
	///初始化
	public void Init(int starCount, bool win, bool unLock) {
		// Later calls return here, so the first result passed in stays on screen.
		if(isInit) {
			return;
		}
		isInit = true;
		
		Debug.Log("胜利页面初始化");
		
		if(win) {
			mWin.SetActive(true);
			mLost.SetActive(false);
		} else {
			mWin.SetActive(false);
			mLost.SetActive(true);
		}
		
		isUnLock = unLock;
		// When the next level is locked, the forward button is hidden, the reload button moves to
		// x 6.8, and the text switches to the game_unlock_text sprite.
		if(unLock) {
			mGameNextText.SetActive(true);
		} else {
			mBtForward.SetActive(false);
			Vector3 temp = mBtReload.transform.position;
			mBtReload.transform.position = new Vector3(6.8f,temp.y,temp.z);
			mGameNextText.GetComponent<tk2dSprite>().SetSprite("game_unlock_text");
		}
		
		// Three stars use mStar1 to mStar3, two use mStar4 and mStar5, and one uses mStar6. Any
		// other count, such as 0, shows no star and plays no sound.
		switch(starCount) {
		case 3:
			mStar1.SetActive(true);
			mStar2.SetActive(true);
			mStar3.SetActive(true);
			iTween.Resume(mStar2);
			iTween.Resume(mStar1);
			iTween.Resume(mStar3);
			StarFlyPlay();
			break;
		case 2:
			mStar4.SetActive(true);
			mStar5.SetActive(true);
			iTween.Resume(mStar4);
			iTween.Resume(mStar5);
			StarFlyPlay();
			break;
		case 1:
			mStar6.SetActive(true);
			iTween.Resume(mStar6);
			StarFlyPlay();
			break;
		}
	}
	
	///按钮事件
	private void OnButtonUpEvent(tk2dButton source) {
		if(mBtForward.GetComponent<tk2dButton>().Equals(source)) {
			if(isUnLock) {
				LevelStaticData cLevelStatic = this.gameObject.AddComponent<LevelStaticData>();
				int tempIndex = cLevelStatic.GetLevelIndex();
				// Raises the saved index by one so GamePage opens the next level, for example
				// level 7 becomes level 8.
				cLevelStatic.SetLevelIndex(tempIndex+1);
				Application.LoadLevelAsync("GamePage");
			}
		} else if(nBtMenu.GetComponent<tk2dButton>().Equals(source)) {
			Application.LoadLevelAsync("HomePage");
		}else if(mBtReload.GetComponent<tk2dButton>().Equals(source)) {
			Application.LoadLevelAsync("GamePage");
		} else if(mOoverFram.GetComponent<tk2dButton>().Equals(source)) {
			if(isUnLock) {
				LevelStaticData cLevelStatic = this.gameObject.AddComponent<LevelStaticData>();
				int tempIndex = cLevelStatic.GetLevelIndex();
				cLevelStatic.SetLevelIndex(tempIndex+1);
				Application.LoadLevelAsync("GamePage");
			}
		}
	}
	
	///星星飞出音效播放
	private void StarFlyPlay() {
		Debug.Log("播放音频");
		mStarFly.GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update () {}
}

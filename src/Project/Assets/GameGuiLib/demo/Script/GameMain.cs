/*
 * Runs one level of a grid puzzle: a 12-row by 7-column board of boxes is loaded from a level
 * resource. The player drags a box one cell to move it into an empty cell or swap it with its
 * neighbour, and each box in a straight run of three equal values is removed before the boxes
 * above drop. The touch callbacks drive a drag preview and then commit the move, while iTween
 * completion callbacks and delayed Invoke calls advance mGameStatus, which Update polls every
 * frame to run falling and clearing. mRoleList holds the logical values and mBoxObjectList the
 * matching scene objects, so every move, fall and clear updates both at the same cells. When
 * nothing more clears, the board is scored and GameOver stores stars through LevelData.
 */
using UnityEngine;
using System;

public class GameMain : MonoBehaviour {



	/// <summary>
	/// Phases of one move, in order: WAIT until a box is touched, MOVING while it is dragged,
	/// MOVING_TO_POINT while the drop tween runs, MOVING_TO_POINT_OK when Update should apply
	/// falling, BOX_FALLING while falls animate, then BOX_FALLING_OK when Update checks for clears.
	/// After a clear the state returns to MOVING_TO_POINT_OK, so falls and clears repeat until
	/// nothing more clears.
	/// </summary>
	enum GameStatus {
		WAIT = 1, 
		CLICK_BOX = 2,
		MOVING = 3, 
		MOVING_TO_POINT = 4,
		MOVING_TO_POINT_OK = 5,
		BOX_FALLING = 6,
		BOX_FALLING_OK = 7,
		GAME_OVER = 8
	}

	/// <summary>
	/// Direction of the drag preview now shown, so a change of direction can first snap back the
	/// neighbour the previous direction had pushed.
	/// </summary>
	enum BoxMovingStatus {
		WAIT = 0, UP = 1, DOWN = 2, LEFT = 3, RIGHT = 4
	}

 

	/// <summary>
	/// Board size: 7 columns (x) by 12 rows (y). Both grids are indexed [row, column], and row 0 is
	/// the bottom row, drawn at y = -16.
	/// </summary>
	private static int iListX = 7;
	private static int iListY = 12;


    //大背景图片游戏物体
    public GameObject mIcebergBg;

	/// <summary>
	/// Result of CheckGameIsOver (1 or 2), kept so the delayed GameOver call knows which ending to
	/// show.
	/// </summary>
	private int mCheckGameOver;
	public int iStep = 0;
	public UnityEngine.Object mRoleBox;
	/// <summary>
	/// Scene object for each cell, parallel to mRoleList; null where the cell is empty.
	/// </summary>
	private UnityEngine.Object[,] mBoxObjectList = new UnityEngine.Object[iListY,iListX];
	/// <summary>
	/// Logical box value for each cell, with -1 for an empty cell.
	/// </summary>
	private int[,] mRoleList = new int[iListY, iListX];
	private GameStatus mGameStatus = GameStatus.WAIT;
	/// <summary>
	/// Step count needed for three stars, read from the level data by InitRoleList.
	/// </summary>
	private int iBestStep = 0;
	private int nLevelIndex;
	private LevelStaticData cLevelStaticData;
	//游戏背景图片
	public GameObject mGameBg;

	// 关卡背景音乐
	public AudioClip mStage1;
	public AudioClip mStage2;
	public AudioClip mStage3;
	public AudioClip mStage4;
	public GameObject mBgMusic;

	public GameObject btHome;
	public GameObject btReload;
	public GameObject mBestStepText;
	public GameObject mNowStepText;
	/// <summary>
	/// World point where the current drag began.
	/// </summary>
	private Vector2 mStartPoint;
	/// <summary>
	/// Cell under the drag start, kept as floats and truncated with (int) wherever it is used as an
	/// index.
	/// </summary>
	private Vector2 mStartCell;
	public GameObject mBoxBomb;
	public AudioSource mBoxDie;

	private BoxMovingStatus mBoxMovingStatus;

	// 火柴人点击时间戳 限制玩家识点击过快
	public float fStartTime;
	/// <summary>
	/// Drag distance of the last preview, clamped to 0..5 (one cell). It shortens the drop tween in
	/// OnFingerDragEnd.
	/// </summary>
	private float fMoveLength;

    //玩家帮助
    public GameObject mUserHelp;
    //游戏退出界面
    public GameObject mExitPanel;



	// Use this for initialization
	void Start () {


		Debug.Log ("游戏初始化");
		iStep = 0;
		fStartTime = Time.time;
		
		mGameStatus = GameStatus.WAIT;
		mBoxMovingStatus = BoxMovingStatus.WAIT;

		btHome.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		btReload.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;

		// BGM播放
		int rand = UnityEngine.Random.Range (1, 5);
		AudioSource obj = mBgMusic.GetComponent<AudioSource>();
		switch (rand) {
		case 1:
			obj.clip = mStage1;
			break;
		case 2:
			obj.clip = mStage2;
			break;
		case 3:
			obj.clip = mStage3;
			break;
		case 4:
			obj.clip = mStage4;
			break;
		}
		obj.Play ();
	
		//获取当前游戏关卡
		cLevelStaticData = gameObject.AddComponent<LevelStaticData> ();
		// The level index drives the help panel, the background, the data file name, the ad calls
		// and the box looks below.
		nLevelIndex = cLevelStaticData.GetLevelIndex ();


        //展示游戏帮助
        if(nLevelIndex <= 3)
        {
            this.mUserHelp.SetActive(true);
        }

		//加载游戏背景
		mGameBg.GetComponent<tk2dSprite> ().SetSprite ("bg_" + (nLevelIndex / 24 + 1));



		// 读取逻辑数据
		byte[] data = Resources.Load<TextAsset> ("Levels/c" + ((nLevelIndex - 1) / 24 + 1) + "l" + ((nLevelIndex - 1) % 24 + 1)).bytes;
		// InitRoleList must run before InitRoleBox, since the boxes are spawned from the values it
		// fills in and it also sets iBestStep, shown just below.
		InitRoleList(data, mRoleList);

		// 刷新小朋友图片
		InitRoleBox ();

		mBestStepText.GetComponent<tk2dTextMesh> ().text = "" + iBestStep;
		mBestStepText.GetComponent<tk2dTextMesh> ().Commit ();


		// 游戏广告
		if ((nLevelIndex-3) % 6 == 0) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("showPop");
		}
		else if ((nLevelIndex - 3) % 3 == 0) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("showPopMini");
		}


	
	}
	
	// Update is called once per frame
	void Update () {
        //捕获安卓返回键进入退出界面


        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            {
                // A new exit panel is instantiated on each key press, placed at the camera's x.
                Instantiate(this.mExitPanel, new Vector3(Camera.main.transform.position.x, -6.5f, -8f), Quaternion.identity);
            }
        }

		switch(mGameStatus) {
		// Applies gravity once the dragged box has arrived, and again after each clear, since
		// BoxDieOk returns here.
		case GameStatus.MOVING_TO_POINT_OK:
			int boxFallMax = 0;

			// 小朋友下落算法
			for(int colNum=0;colNum<iListX;colNum++) {
				for(int rowNum=0;rowNum<iListY;rowNum++) {
					if(mRoleList[rowNum, colNum] != -1) {
						int checkNum = rowNum-1;
						while(checkNum>=0) {
							if(mRoleList[checkNum, colNum] == -1) {
								checkNum--;
							} else {
								break;
							}
						}
						// Example: boxes at rows 0 and 3 of a column. For row 3 the scan stops at
						// checkNum = 0, so fallNum = 3 - 1 - 0 = 2 and the box moves to row 1.
						int fallNum = rowNum-1-checkNum;
						if(fallNum > boxFallMax) {
							boxFallMax = fallNum;
						}
						if(fallNum> 0) {
							mRoleList[rowNum-fallNum, colNum] = mRoleList[rowNum, colNum];
							mRoleList[rowNum, colNum] = -1;
							mBoxObjectList[rowNum-fallNum, colNum] = mBoxObjectList[rowNum, colNum];
							mBoxObjectList[rowNum, colNum] = null;
							// The fall time grows with distance, 0.3 s per row, and boxFallMax
							// tracks the longest fall so the next phase waits for it.
							BoxMoveToCell ((GameObject)mBoxObjectList [rowNum - fallNum, colNum], colNum, rowNum - fallNum, 0.3f*fallNum);
						}
					}
				}
			}

			Debug.Log ("瞎子的下降距离最长为：" + boxFallMax);
			mGameStatus = GameStatus.BOX_FALLING;
			// BoxFallingOk runs after the longest fall has had time to finish. Example: a longest
			// fall of 2 rows waits 0.6 s.
			InvokeRepeating ("BoxFallingOk", 0.3f * boxFallMax, 0f);

			
			break;
		case GameStatus.BOX_FALLING:
			break;
		case GameStatus.BOX_FALLING_OK:

			// Matches are first marked on a scratch grid and only then removed. Clearing during
			// the scan would set cells to -1 and stop later cells of the same run, or of a
			// crossing run, from matching.
			int[,] willDie = new int[iListY, iListX];
			int willDieBoxCount = 0;
			for(int rowNum=0;rowNum<iListY;rowNum++) {
				for(int colNum=0;colNum<iListX;colNum++) {
					if(mRoleList[rowNum, colNum] != -1 && CheckBoxBeDie(colNum, rowNum)) {
						willDie[rowNum, colNum] = 1;
						willDieBoxCount++;
					}
				}
			}

			for(int rowNum=0;rowNum<iListY;rowNum++) {
				for(int colNum=0;colNum<iListX;colNum++) {
					if(willDie[rowNum, colNum] == 1) {
						mRoleList[rowNum, colNum] = -1;
						GameObject box = (GameObject)mBoxObjectList[rowNum, colNum];
						Vector3 pos =box.transform.position;
						// A bomb effect is spawned at each cleared box before the box is
						// destroyed.
						Instantiate(mBoxBomb, pos, Quaternion.identity);
						Destroy ((GameObject)mBoxObjectList [rowNum, colNum]);
					}
				}
			}


			// Any clear loops back through BoxDieOk to gravity and another clear check. The board
			// is scored only once a pass clears nothing.
			if(willDieBoxCount > 0) {

				Debug.Log ("-------------------------这里已经更改，原来时间为1S-------------------------------");
				InvokeRepeating ("BoxDieOk", 0.2f, 0f);
				mBoxDie.Play();

			}else{

				int checkResult = CheckGameIsOver();
				Debug.Log ("检测游戏是否已经完成状态：" + checkResult);

				switch(checkResult) {
				case 1:
					mGameStatus = GameStatus.GAME_OVER;
					mCheckGameOver = checkResult;
					// Cases 1 and 2 both end the level. GameOver runs 1.1 s later and reads
					// mCheckGameOver to pick the result screen.
					InvokeRepeating("GameOver", 1.1f, 0f);
					break;
				case 2:
					mGameStatus = GameStatus.GAME_OVER;
					mCheckGameOver = checkResult;
					InvokeRepeating("GameOver", 1.1f, 0f);
					break;
				case 3:
					// Case 3 means play goes on, so touches are accepted again.
					mGameStatus = GameStatus.WAIT;
					break;
				}
			}


			




			break;
		case GameStatus.GAME_OVER:
			break;
		}
	}

	/// <summary>
	/// Counts the remaining boxes per value modulo 6. It returns 1 when no box is left. It returns
	/// 2 when boxes remain but no value has more than two, so no run of three can ever form.
	/// Otherwise it returns 3. Example: counts {0,2,1,0,0,0} pass the first loop at index 1, then
	/// no count exceeds 2, so the result is 2.
	/// </summary>
	private int CheckGameIsOver() {
		int[] result = new int[6];
		for(int rowNum=0;rowNum<iListY;rowNum++) {
			for(int colNum=0;colNum<iListX;colNum++) {
				if(mRoleList[rowNum, colNum] != -1) {
					result[mRoleList[rowNum, colNum]%6] ++;
				}
			}
		}
		// The loop runs to 7 so that reaching n == 6 means every count was zero. The return
		// happens before result[6] would be read.
		for (int n=0; n<7; n++) {
			if(n == 6) {
				return 1;
			}
			if(result[n] != 0) {
				break;
			}
		}

		for(int m=0;m<7;m++) {
			if(m == 6) {
				return 2;
			}
			if(2 < result[m]) {
				break;
			}
		}

		return 3;
	}

	/// <summary>
	/// True when cell (x, y) is part of three equal values in a straight line, with the cell at
	/// either end of the run or in its middle. It checks up, down, left, right, the horizontal
	/// middle and the vertical middle. The caller only passes occupied cells, so empty -1 cells
	/// never count as a run.
	/// </summary>
	private bool CheckBoxBeDie(int x, int y) {

		//上
		if(y+2 < iListY && mRoleList[y, x] == mRoleList[y+1, x]
		   && mRoleList[y, x] == mRoleList[y+2, x] )
		{
			return true;
		}
		
		//下
		if((y-2 >= 0) && mRoleList[y, x] == mRoleList[y-1, x]
		   && mRoleList[y, x] == mRoleList[y-2, x] )
		{
			return true;
		} 
		
		//左
		if((x-2>= 0) && mRoleList[y, x] == mRoleList[y, x-1]
		   && mRoleList[y, x] == mRoleList[y, x-2] )
		{
			return true;
		}
		
		//右
		if((x+2 < iListX) && mRoleList[y, x] == mRoleList[y, x+1]
		   && mRoleList[y, x] == mRoleList[y, x+2] )
		{
			return true;
		}
		
		//中-上
		if((x-1 >= 0) && (x+1 < iListX) && mRoleList[y, x] == mRoleList[y, x-1]
		   && mRoleList[y, x] == mRoleList[y, x+1] )
		{
			return true;
		}
		
		//中-左
		if((y-1 >= 0) && (y+1 < iListY) && mRoleList[y, x] == mRoleList[y-1, x]
		   && mRoleList[y, x] == mRoleList[y+1, x] )
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Destroys the box objects still held in the grid when this component goes away.
	/// </summary>
	void OnDestroy() {
		for(int rowNum=0;rowNum<iListY;rowNum++) {
			for(int colNum=0;colNum<iListX;colNum++) {
				if(null != mBoxObjectList[rowNum, colNum]) {
					Destroy(mBoxObjectList[rowNum, colNum]);
				}
			}
		}
	}
	
	void OnButtonUpEvent(tk2dButton source)
	{
			
		if(btHome.GetComponent<tk2dButton>().Equals(source)) {
			// Home loads the HomePage scene. Reload loads GamePage again, which restarts the level
			// through Start.
			Application.LoadLevelAsync ("HomePage");
		}
		else if(btReload.GetComponent<tk2dButton>().Equals(source)) {
			Application.LoadLevelAsync ("GamePage");
		}
	}

	// 手指点下
	public void OnFingerDown(Vector2 point) {
		// The time check compares against fStartTime, which is only set in Start.
		if (Time.time - fStartTime > 0.1f) {
			// Turns a world point into cell coordinates. Each cell is 5 units wide and the origin
			// is offset half a cell from the box centres. Example: point (-5, 1) gives cell (2.5,
			// 3.9), which is column 2, row 3, whose centre BoxMoveToCell puts at (-5, -1).
			Vector2 cell = new Vector2 ((point.x - (-17.5f)) / 5, (point.y - (-18.5f)) / 5);
			Debug.Log ("点击了格子:" + (int)cell.x + "--" + (int)cell.y + "状态改变(1)！" + mGameStatus);
			// The range checks come before the grid read, so && short-circuiting keeps the index
			// inside the array. Only an occupied cell can be picked up, and only while no move is
			// resolving.
			if (iListX > cell.x && cell.x > 0 && cell.y > 0 && iListY > cell.y && mRoleList [(int)cell.y, (int)cell.x] != -1 && (mGameStatus == GameStatus.WAIT || mGameStatus == GameStatus.MOVING)) {
				mStartPoint = point;
				mStartCell = cell;
				mGameStatus = GameStatus.MOVING;
				Debug.Log ("点击了格子:" + (int)cell.x + "--" + (int)cell.y + "状态改变(2)！" + mGameStatus);
			}
		}
	}
	// 拖动开始
	public void OnFingerDragBegin(Vector2 point) {
	}
	// 拖动结束
	public void OnFingerDragEnd(Vector2 point) {
	

		// Commits the drag when the finger has moved more than 0.5 units. The larger of the x and
		// y distances picks the direction.
		if (mGameStatus == GameStatus.MOVING) {
			if (Mathf.Abs (point.x - mStartPoint.x) > 0.5 || Mathf.Abs (point.y - mStartPoint.y) > 0.5) {
				Debug.Log ("移动距离超过1.5");

				// 横向移动
				if (Mathf.Abs (point.x - mStartPoint.x) - Mathf.Abs (point.y - mStartPoint.y) > 0) {
					if (point.x > mStartPoint.x) {
						Debug.Log ("箱子开始向右移动！");

						// 右边还能放下
						if ((int)(mStartCell.x) < iListX - 1) {
							iStep++;
							mNowStepText.GetComponent<tk2dTextMesh> ().text = "" + iStep;
							mNowStepText.GetComponent<tk2dTextMesh> ().Commit ();

							// Tween time shrinks with how far the preview already dragged.
							// Example: fMoveLength 3 gives (5 - 3) / 5 * 0.5 = 0.2 s, and a full
							// 5-unit drag gives 0 s.
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x + 1, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
							// The tweens are started before the grids are changed, because they
							// read the objects at their old cells. With a neighbour the two boxes
							// swap; into an empty cell the box moves and its old cell becomes -1.
							if ((int)mStartCell.x + 1 < iListX && mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x + 1] != null) {
								BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x + 1], (int)mStartCell.x, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
							

								int numTemp = mRoleList [(int)mStartCell.y, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x] = mRoleList [(int)mStartCell.y, (int)mStartCell.x + 1];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x + 1] = numTemp;
								UnityEngine.Object objTemp = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x] = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x + 1];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x + 1] = objTemp;
							} else {
								mRoleList [(int)mStartCell.y, (int)mStartCell.x + 1] = mRoleList [(int)mStartCell.y, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x] = -1;
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x + 1] = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x] = null;
							}
						} else { // 右边已经放不下了
							// The edge case still passes MovingToPointOk, so the fall-and-clear
							// cycle runs and the game does not stay in MOVING_TO_POINT.
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
						}

					} else {
						Debug.Log ("箱子开始向左移动！");

						if ((int)(mStartCell.x) > 0) {
							iStep++;
							mNowStepText.GetComponent<tk2dTextMesh> ().text = "" + iStep;
							mNowStepText.GetComponent<tk2dTextMesh> ().Commit ();

							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x - 1, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
							if ((int)mStartCell.x-1 >= 0 && mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x - 1] != null) {	
								BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x - 1], (int)mStartCell.x, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");

								int numTemp = mRoleList [(int)mStartCell.y, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x] = mRoleList [(int)mStartCell.y, (int)mStartCell.x - 1];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x - 1] = numTemp;
								UnityEngine.Object objTemp = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x] = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x - 1];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x - 1] = objTemp;
							} else {
								mRoleList [(int)mStartCell.y, (int)mStartCell.x - 1] = mRoleList [(int)mStartCell.y, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x] = -1;
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x - 1] = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x] = null;
							}
						} else {
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
						}
					}

				} else {

					if (point.y > mStartPoint.y) {
						Debug.Log ("箱子开始向上移动！");

						if ((int)(mStartCell.y) < iListY - 1) {
							iStep++;
							mNowStepText.GetComponent<tk2dTextMesh> ().text = "" + iStep;
							mNowStepText.GetComponent<tk2dTextMesh> ().Commit ();

							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y + 1, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
							if ((int)mStartCell.y + 1 < iListY && mBoxObjectList [(int)mStartCell.y + 1, (int)mStartCell.x] != null) {	
								BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y + 1, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");

								int numTemp = mRoleList [(int)mStartCell.y, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x] = mRoleList [(int)mStartCell.y + 1, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y + 1, (int)mStartCell.x] = numTemp;
								UnityEngine.Object objTemp = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x] = mBoxObjectList [(int)mStartCell.y + 1, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y + 1, (int)mStartCell.x] = objTemp;
							} else {
								mRoleList [(int)mStartCell.y + 1, (int)mStartCell.x] = mRoleList [(int)mStartCell.y, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x] = -1;
								mBoxObjectList [(int)mStartCell.y + 1, (int)mStartCell.x] = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x] = null;
							}
						} else {
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
						}

					} else {
						Debug.Log ("箱子开始向下移动！");

						if ((int)(mStartCell.y) > 0) {
							iStep++;
							mNowStepText.GetComponent<tk2dTextMesh> ().text = "" + iStep;
							mNowStepText.GetComponent<tk2dTextMesh> ().Commit ();

							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y - 1, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
							if ((int)mStartCell.y - 1 >= 0 && mBoxObjectList [(int)mStartCell.y - 1, (int)mStartCell.x] != null) {	
								BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y - 1, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");

								int numTemp = mRoleList [(int)mStartCell.y, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x] = mRoleList [(int)mStartCell.y - 1, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y - 1, (int)mStartCell.x] = numTemp;
								UnityEngine.Object objTemp = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x] = mBoxObjectList [(int)mStartCell.y - 1, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y - 1, (int)mStartCell.x] = objTemp;
							} else {
								mRoleList [(int)mStartCell.y - 1, (int)mStartCell.x] = mRoleList [(int)mStartCell.y, (int)mStartCell.x];
								mRoleList [(int)mStartCell.y, (int)mStartCell.x] = -1;
								mBoxObjectList [(int)mStartCell.y - 1, (int)mStartCell.x] = mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x];
								mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x] = null;
							}
						} else {
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, (5 - fMoveLength) / 5 * 0.5f, "MovingToPointOk");
						}
					}
				}
				// MOVING_TO_POINT blocks new touches until the tween's MovingToPointOk callback
				// moves the state on.
				mBoxMovingStatus = BoxMovingStatus.WAIT;
				mGameStatus = GameStatus.MOVING_TO_POINT;
			} else {
				// A drag of 0.5 units or less is not committed: the pushed neighbour and the
				// dragged box snap back, and the state stays MOVING.
				ReloadMoving (mBoxMovingStatus);
				BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, 0.01f);
			}
		}


	}
	// 拖动中
	public void OnFingerDragMove(Vector2 point) {
		if (mGameStatus == GameStatus.MOVING) {
			// Shows the drag live: the dragged box is offset toward the finger and the neighbour
			// in that direction is offset the other way by the same amount, clamped to 5 units.
			if (Mathf.Abs (point.x - mStartPoint.x) > 0.1 || Mathf.Abs (point.y - mStartPoint.y) > 0.1) {
				Debug.Log ("移动距离超过1.5");
			
				if (Mathf.Abs (point.x - mStartPoint.x) - Mathf.Abs (point.y - mStartPoint.y) > 0) {
					float xAdd = Mathf.Abs (point.x - mStartPoint.x);
					xAdd = xAdd > 5 ? 5 : xAdd;
					fMoveLength = xAdd;
					if (point.x > mStartPoint.x) {
						Debug.Log ("箱子开始向右移动！");
						// On a change of direction, the neighbour pushed by the previous direction
						// is snapped back first, or it would be left offset.
						if (mBoxMovingStatus != BoxMovingStatus.RIGHT) {
							ReloadMoving (mBoxMovingStatus);
						}
						mBoxMovingStatus = BoxMovingStatus.RIGHT;
						BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, 0.01f, xAdd, 0);
						if ((int)mStartCell.x + 1 < iListX && mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x + 1] != null) {	
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x + 1], (int)mStartCell.x + 1, (int)mStartCell.y, 0.01f, -xAdd, 0);
						}
					} else {
						Debug.Log ("箱子开始向左移动！");
						if (mBoxMovingStatus != BoxMovingStatus.LEFT) {
							ReloadMoving (mBoxMovingStatus);
						}
						mBoxMovingStatus = BoxMovingStatus.LEFT;
						BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, 0.01f, -xAdd, 0);
						if ((int)mStartCell.x - 1 >= 0 && mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x - 1] != null) {	
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x - 1], (int)mStartCell.x - 1, (int)mStartCell.y, 0.01f, xAdd, 0);
						}
					}

				} else {

					float yAdd = Mathf.Abs (point.y - mStartPoint.y);
					yAdd = yAdd > 5 ? 5 : yAdd;
					fMoveLength = yAdd;
					if (point.y > mStartPoint.y) {
						Debug.Log ("箱子开始向上移动！");
						if (mBoxMovingStatus != BoxMovingStatus.UP) {
							ReloadMoving (mBoxMovingStatus);
						}
						mBoxMovingStatus = BoxMovingStatus.UP;
						BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, 0.01f, 0, yAdd);
						if ((int)mStartCell.y + 1 < iListY && mBoxObjectList [(int)mStartCell.y + 1, (int)mStartCell.x] != null) {	
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y + 1, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y + 1, 0.01f, 0, -yAdd);
						}
					} else {
						Debug.Log ("箱子开始向下移动！");
						if (mBoxMovingStatus != BoxMovingStatus.DOWN) {
							ReloadMoving (mBoxMovingStatus);
						}
						mBoxMovingStatus = BoxMovingStatus.DOWN;
						// Only the downward preview checks for the bottom row. The other
						// directions offset the box even at the board edge.
						if ((int)(mStartCell.y) > 0) {
							BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, 0.01f, 0, -yAdd);
							if ((int)mStartCell.y - 1 >= 0 && mBoxObjectList [(int)mStartCell.y - 1, (int)mStartCell.x] != null) {	
								BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y - 1, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y - 1, 0.01f, 0, yAdd);
							}
						}
					}
				}
			} else {
				// Below the 0.1 threshold the preview is cleared and the box returns to its cell.
				ReloadMoving (mBoxMovingStatus);
				BoxMoveToCell ((GameObject)mBoxObjectList [(int)mStartCell.y, (int)mStartCell.x], (int)mStartCell.x, (int)mStartCell.y, 0.01f);
			}
		}
	}

	/// <summary>
	/// Snaps the neighbour that the given preview direction had pushed back to its own cell at once
	/// (time 0). WAIT means no neighbour was moved.
	/// </summary>
	private void ReloadMoving(BoxMovingStatus status) {
		if (status == BoxMovingStatus.WAIT) {
			return;
		}

		switch (status) {
		case BoxMovingStatus.UP:
			if ((int)(mStartCell.y + 1) < iListY && mRoleList [(int)(mStartCell.y + 1), (int)(mStartCell.x)] != -1 && mBoxObjectList [(int)(mStartCell.y + 1), (int)(mStartCell.x)] != null) {	
				BoxMoveToCell ((GameObject)mBoxObjectList [(int)(mStartCell.y + 1), (int)(mStartCell.x)], (int)(mStartCell.x), (int)(mStartCell.y+1), 0.0f);
			}
			break;
		case BoxMovingStatus.DOWN:
			if ((int)(mStartCell.y - 1) >= 0 && mRoleList [(int)(mStartCell.y - 1), (int)(mStartCell.x)] != -1 && mBoxObjectList [(int)(mStartCell.y - 1), (int)(mStartCell.x)] != null) {	
				BoxMoveToCell ((GameObject)mBoxObjectList [(int)(mStartCell.y - 1), (int)(mStartCell.x)], (int)(mStartCell.x), (int)(mStartCell.y-1), 0.0f);
			}
			break;
		case BoxMovingStatus.LEFT:
			if ((int)(mStartCell.x - 1) >= 0 && mRoleList [(int)(mStartCell.y), (int)(mStartCell.x-1)] != -1 && mBoxObjectList [(int)(mStartCell.y), (int)(mStartCell.x - 1)] != null) {	
				BoxMoveToCell ((GameObject)mBoxObjectList [(int)(mStartCell.y), (int)(mStartCell.x - 1)], (int)(mStartCell.x-1), (int)(mStartCell.y), 0.0f);
			}
			break;
		case BoxMovingStatus.RIGHT:
			if ((int)(mStartCell.x + 1) < iListX && mRoleList [(int)(mStartCell.y), (int)(mStartCell.x + 1)] != -1 && mBoxObjectList [(int)(mStartCell.y), (int)(mStartCell.x + 1)] != null) {	
				BoxMoveToCell ((GameObject)mBoxObjectList [(int)(mStartCell.y), (int)(mStartCell.x + 1)], (int)(mStartCell.x+1), (int)(mStartCell.y), 0.0f);
			}
			break;
		}
	}

	private void BoxMoveToCell(GameObject obj, int cellX, int cellY, float time) {
		BoxMoveToCell (obj, cellX, cellY, time, 0f, 0f, null);
	}

	private void BoxMoveToCell(GameObject obj, int cellX, int cellY, float time, float xAdd, float yAdd) {
		BoxMoveToCell (obj, cellX, cellY, time, xAdd, yAdd, null);
	}

	private void BoxMoveToCell(GameObject obj, int cellX, int cellY, float time, string method) {
		BoxMoveToCell (obj, cellX, cellY, time, 0f, 0f, method);
	}

	/// <summary>
	/// Tweens a box to a cell centre at (-15 + 5·cellX, -16 + 5·cellY) plus an optional offset. z
	/// falls slightly with row and column, so each cell gets its own depth and overlapping boxes
	/// keep a fixed draw order. Example: cell (2, 3) gives (-5, -1, -3.0032). When method is given,
	/// iTween calls it by name on this game object once the tween finishes.
	/// </summary>
	private void BoxMoveToCell(GameObject obj,  int cellX, int cellY, float time, float xAdd, float yAdd, String method) {

		if (method == null) {
			iTween.MoveTo(obj, iTween.Hash("x", (-15 + cellX*5) + xAdd, "y", -16 + cellY*5 + yAdd, "z", -3f - cellY*0.001f - cellX*0.0001f, 
			                               "LoopType", "none", "time", time, "EaseType", "easeInQuad"));
		} else {
			iTween.MoveTo(obj, iTween.Hash("x", (-15 + cellX*5) + xAdd, "y", -16 + cellY*5 + yAdd, "z", -3f - cellY*0.001f - cellX*0.0001f, 
			                               "LoopType", "none", "time", time, "oncomplete", method, "oncompletetarget", gameObject, "EaseType", "easeInQuad"));
		}
	}

	/// <summary>
	/// Clears both grids, then reads triples of column, row, value from the level bytes until a
	/// column byte of 77, whose following byte is the best step count. Example: bytes [2,0,1,
	/// 3,0,1, 77,5] put value 1 at row 0, columns 2 and 3, and set iBestStep to 5. The loop relies
	/// on the data having that marker at a triple boundary.
	/// </summary>
	private void InitRoleList(byte[] boxPoint, int[,] list) {
		for (int rowNum=0; rowNum<iListY; rowNum++) {
			for (int colNum=0; colNum<iListX; colNum++) {
				list [rowNum, colNum] = -1;
				mBoxObjectList[rowNum, colNum] = null;
			}
		}
		int step = 0;
		while (true) {
			if (boxPoint [step] == 77) {
				iBestStep = boxPoint[step+1];
				break;
			}
			list [boxPoint [step + 1], boxPoint [step]] = boxPoint[step+2];
			step += 3;
		}
	}

	// 刷新小朋友图片
	private void InitRoleBox() {

		for(int rowNum=0;rowNum<iListY;rowNum++) {
			for(int colNum=0;colNum<iListX;colNum++) {
				if(mRoleList[rowNum, colNum] != -1) {
					// Each occupied cell gets an instance of mRoleBox at its cell centre, with the
					// same depth formula BoxMoveToCell uses.
					mBoxObjectList[rowNum, colNum] = Instantiate(mRoleBox, new Vector3(-15 + colNum*5, -16 + rowNum*5, -3 - rowNum*0.001f - colNum*0.0001f), Quaternion.identity);

					((GameObject)mBoxObjectList[rowNum, colNum]).GetComponent<RoleBox>().SetRole((nLevelIndex + mRoleList[rowNum, colNum]) % 12);
				}
			}
		}
	}


	/// <summary>
	/// Tween completion callback named in OnFingerDragEnd. It hands the board to the gravity step
	/// in Update.
	/// </summary>
	void MovingToPointOk() {
		Debug.Log ("游戏状态：MovingToPointOk");
		mGameStatus = GameStatus.MOVING_TO_POINT_OK;
	}

	void BoxFallingOk() {
		Debug.Log ("游戏状态：BoxFallingOk");
		mGameStatus = GameStatus.BOX_FALLING_OK;
	}

	/// <summary>
	/// Returns to gravity after a clear, so boxes above the removed ones drop and may clear again.
	/// </summary>
	void BoxDieOk() {
		Debug.Log ("游戏状态：BoxDieOk");
		mGameStatus = GameStatus.MOVING_TO_POINT_OK;
	}

	/// <summary>
	/// Scores the finished level. Case 1 (board cleared) gives 3 stars at or under the best step
	/// count and unlocks the next level, 2 stars at one step over, and 1 star otherwise. Example:
	/// with best 5, steps 5, 6 and 7 give 3, 2 and 1 stars. Case 2 shows the fail screen.
	/// </summary>
	void GameOver() {
		Debug.Log ("GameOver:" + mCheckGameOver);

		LevelData cLevelData = gameObject.AddComponent<LevelData>();

		int iLevelStar = cLevelData.GetLevelStar(nLevelIndex);
		int nextLevelStar = cLevelData.GetLevelStar (nLevelIndex + 1);
		Debug.Log ("之前的星星数:" + iLevelStar);

		// check is true when the next level already has a star value of 0 or more, and it is
		// passed to the result screen for the 2- and 1-star cases.
		bool check = nextLevelStar >= 0;

		switch (mCheckGameOver) {
		case 1:
			mGameStatus = GameStatus.GAME_OVER;

            mIcebergBg.SetActive(true);

            IcebergBg cIcebergBg = mIcebergBg.GetComponent<IcebergBg>();

			if(iStep <= iBestStep) {
				cIcebergBg.Init(3, true, true);

				// The next level keeps its stored stars if positive, otherwise it is set to 0.
				cLevelData.SetLevelStar(nLevelIndex+1, nextLevelStar > 0 ? nextLevelStar : 0);
				cLevelData.SetLevelStar(nLevelIndex, 3);
			} else if(iStep == (iBestStep+1)) {
				cIcebergBg.Init(2, true, check);

				// A lower result only overwrites the stored stars when it is not worse than what
				// was there.
				if(iLevelStar <= 2) {
					cLevelData.SetLevelStar(nLevelIndex, 2);
				}
			} else {
				cIcebergBg.Init(1, true, check);
				if(iLevelStar <= 1) {
					cLevelData.SetLevelStar(nLevelIndex, 1);
				}
			}
				

			break;
		case 2:
			mGameStatus = GameStatus.GAME_OVER;
            mIcebergBg.SetActive(true);
            IcebergBg cIcebergBg1 = mIcebergBg.GetComponent<IcebergBg>();
			cIcebergBg1.Init(0, false, false);

			break;
		}
	}
}

/*
 * Runs the home screen. On start it compares the app's signing certificate with a stored string
 * and quits if they differ, then hooks every menu button to one handler and calls the Android
 * activity's show method. MoveToLevelPage slides this object sideways in steps of 40 units between
 * the home page (0) and the level pages, and moves the Pagination dots along with it. iLevelIndex
 * only catches up with iBeLevelIndex when the slide's iTween finishes and calls OnComplete. On
 * Android, the Escape or Home key spawns an exit panel.
 */
using UnityEngine;

///主界面类
public class HomeMain : MonoBehaviour {
	
	///当前在第几个关卡界面
	public int iLevelIndex = 0;
	///将要到达哪个关卡界面
	public int iBeLevelIndex = 0;
	///从第一关卡界面回到主界面的按钮
	public GameObject btBackHome1 = null;
	///从第二关卡界面回到主界面的按钮
	public GameObject btBackHome2 = null;
	///从第三关卡界面回到主界面的按钮
	public GameObject btBackHome3 = null;
	///从第四关卡界面回到主界面的按钮
	public GameObject btBackHome4 = null;
	//关卡切换小白点
	public GameObject mPagination;
	//版权页面
	public GameObject mCopyright;
	//按钮开始游戏
	public GameObject btStart;
	//按钮版权弹出
	public GameObject btCopyright;
	//覆盖按钮
	public GameObject btCoverFram;
	//关闭页面
	public GameObject mExitPanel;

	// Use this for initialization
	void Start () {
		// The stored value is compared with the first signature's bytes, each written as an
		// unsigned decimal with no separators.
		string mKey = "4813011484812925416032122482214231139481369421347213424713115504814491248106385431938410011548322313495248494953495753525349902415504857514950505449575352534990481449124810638543193841001154812915948136942134721342471311150312914104812913721291290145130100133169232172162226117138220132303112222923238128419214622123916159962125081184296620718320230187112128135221149841891362091599115111166102411241232291891571341102868154109822371511524911234242187189159234136179189221191204819253170211867247212121157294141549739141125542028216019236015016229910116366189215207170697018065115252310148136942134721342471311550312912909112242241193331460239181279925428156109158159771212523823890117646728424513613815021296244665618424521018825253162292361292352312320622191281041022241212323819217158129139255147197200558183887711732162102181911023618975245222946614032137113324615048579404422310121621722186920275751831397216732211013218516325416087107159";
		byte[] tSignature = GetSignature();
		var tValue= "";
		foreach(var b in tSignature){
			tValue += "" + b;
		}
		if(!mKey.Equals(tValue)){
			Application.Quit();
		}
		// All seven buttons share OnButtonUpEvent, which tells them apart by comparing the source
		// with each button's tk2dButton.
		tk2dButton tBT = this.btBackHome1.GetComponent<tk2dButton>();
		tBT.ButtonUpEvent += OnButtonUpEvent;
		tBT = this.btBackHome2.GetComponent<tk2dButton>();
		tBT.ButtonUpEvent += OnButtonUpEvent;
		tBT = this.btBackHome3.GetComponent<tk2dButton>();
		tBT.ButtonUpEvent += OnButtonUpEvent;
		tBT = this.btBackHome4.GetComponent<tk2dButton>();
		tBT.ButtonUpEvent += OnButtonUpEvent;
		//开始游戏按钮
		tBT = this.btStart.GetComponent<tk2dButton>();
		tBT.ButtonUpEvent += OnButtonUpEvent;
		//版权弹出
		tBT = this.btCopyright.GetComponent<tk2dButton>();
		tBT.ButtonUpEvent += OnButtonUpEvent;
		//遮罩
		tBT = this.btCoverFram.GetComponent<tk2dButton>();
		tBT.ButtonUpEvent += OnButtonUpEvent;
		AndroidJavaClass nPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject nActivityObject = nPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		nActivityObject.Call("show");
	}
	
	// Update is called once per frame
	void Update () {
		// Each key press creates another instance of the exit panel at the camera's x, y -6.5, z
		// -8.
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)){
				Instantiate (mExitPanel,new Vector3(Camera.main.transform.position.x,-6.5f,-8),Quaternion.identity);
			}
		}
	}
	
	private void OnButtonUpEvent(tk2dButton source) {
		if(this.btStart.GetComponent<tk2dButton>().Equals(source)) {
			Debug.Log("点击开始游戏！");
			// Adds a LevelStaticData component to read the saved level index from PlayerPrefs.
			LevelStaticData cLevelStatic = this.gameObject.AddComponent<LevelStaticData>();
			int tempIndex = cLevelStatic.GetLevelIndex();
			// Each page holds 24 levels. Level 24 gives 23/24+1 = 1 and level 25 gives 24/24+1 =
			// 2. The default 0 gives -1/24, which is 0 in C# integer division, so page 1.
			int index = (tempIndex-1)/24 + 1;
			MoveToLevelPage(index);
		} else if(btCopyright.GetComponent<tk2dButton>().Equals(source)) {
			mCopyright.SetActive(true);
		} else if(btCoverFram.GetComponent<tk2dButton>().Equals(source)) {
			mCopyright.SetActive(false);
		}
		else if(this.btBackHome1.GetComponent<tk2dButton>().Equals(source)
			|| this.btBackHome2.GetComponent<tk2dButton>().Equals(source)
			|| this.btBackHome3.GetComponent<tk2dButton>().Equals(source)
			|| this.btBackHome4.GetComponent<tk2dButton>().Equals(source)) {
			MoveToLevelPage(0);
		}
	}
	
	///移至某个页面
	public void MoveToLevelPage(int index) {
		iBeLevelIndex = index;
		// Page n maps to x = 40*n, so page 2 slides to x 80 over 0.6 s. OnComplete runs on this
		// object when the tween ends.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 40*index, "LoopType", "none", "EaseType", "easeInQuad", "time", 0.6f,"oncomplete","OnComplete","oncompletetarget",this.gameObject));
		mPagination.GetComponent<Pagination>().MoveToLevelPage(index);
		if(index == 0) {
			mPagination.SetActive(false);
		} else {
			mPagination.SetActive(true);
		}
	}
	
	///回调函数
	private void OnComplete() {
		// Until this runs, iLevelIndex still holds the old page, so swipe code that reads it
		// during the slide steps from the starting page.
		iLevelIndex = iBeLevelIndex;
	}
	
	private byte[] GetSignature()
        {
            AndroidJavaClass nPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject nActivityObject = nPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject nPackageManager = nActivityObject.Call<AndroidJavaObject>("getPackageManager");
            int nFlagGetSignatures = nPackageManager.GetStatic<int>("GET_SIGNATURES");
            // Looks up a fixed package name, not the running app's own, with the GET_SIGNATURES
            // flag.
            AndroidJavaObject nPackageInfo = nPackageManager.Call<AndroidJavaObject>("getPackageInfo", "com.norlavex.iceage", nFlagGetSignatures);
            AndroidJavaObject[] nSignatures = nPackageInfo.Get<AndroidJavaObject[]>("signatures");
            // Returns null when the signatures array is null or empty; otherwise returns the first
            // signature's encoded bytes.
            return (nSignatures != null && nSignatures.Length > 0) ? nSignatures[0].Call<byte[]>("toByteArray") : null;
        }
}

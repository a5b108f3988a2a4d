/*
 * Sets up one level tile on the level-select pages. It shows the level number and picks a star
 * sprite from the saved star count; a tap opens GamePage for that level if it has a record.
 * LevelData returns -1 when there is no record, which marks the level as locked. The first time
 * level 1 is shown it is given a record of 0, so it can always be opened.
 */
using UnityEngine;

///关卡页面的关卡
public class LevelPage : MonoBehaviour {
	
	///关卡索引数
	public int iIndex;
	///关卡索引数文本
	public GameObject mIndex;
	///星星的背景图
	public GameObject mStarBg;
	///关卡的缓存数
	private LevelData cLevelData;
	
	// Use this for initialization
	void Start () {
		mStarBg.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		mIndex.GetComponent<tk2dTextMesh>().text = "" + iIndex;
		mIndex.GetComponent<tk2dTextMesh>().Commit();
		
		// LevelData is added as a component to reach its PlayerPrefs keys, named star followed by
		// the level number.
		cLevelData = this.gameObject.AddComponent<LevelData>();
		//获取星星
		int starCount = cLevelData.GetLevelStar(iIndex);
		if(starCount == -1) {
			if(iIndex == 1) {
				cLevelData.SetLevelStar(iIndex,0);
				mStarBg.GetComponent<tk2dSprite>().SetSprite("star_0");
				mStarBg.GetComponent<tk2dButton>().buttonUpSprite = "star_0";
				mStarBg.GetComponent<tk2dButton>().buttonDownSprite = "star_0";
				mStarBg.GetComponent<tk2dButton>().buttonPressedSprite = "star_0";
			} else {
				mStarBg.GetComponent<tk2dSprite>().SetSprite("star_null");
				mStarBg.GetComponent<tk2dButton>().buttonUpSprite = "star_null";
				mStarBg.GetComponent<tk2dButton>().buttonDownSprite = "star_null";
				mStarBg.GetComponent<tk2dButton>().buttonPressedSprite = "star_null";
			}
			
		} else {
			// The sprite name follows the count, so 2 stars gives star_2. The up, down and pressed
			// states all use the same sprite, so the tile looks the same when pressed.
			mStarBg.GetComponent<tk2dSprite>().SetSprite("star_" + starCount);
			mStarBg.GetComponent<tk2dButton>().buttonUpSprite = "star_" + starCount;
			mStarBg.GetComponent<tk2dButton>().buttonDownSprite = "star_" + starCount;
			mStarBg.GetComponent<tk2dButton>().buttonPressedSprite = "star_" + starCount;
		}
		
	}
	
	// Update is called once per frame
	void Update () {}
	
	private void OnButtonUpEvent(tk2dButton source) {
		int starCount = cLevelData.GetLevelStar(iIndex);
		if(starCount != -1) {
			//缓存此时要进去的关卡
			LevelStaticData cLevelStatic = this.gameObject.AddComponent<LevelStaticData>();
			cLevelStatic.SetLevelIndex(iIndex);
			Application.LoadLevelAsync("GamePage");
		}
	}
}

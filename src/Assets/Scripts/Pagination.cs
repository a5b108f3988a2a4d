/*
 * Slides the page indicator to x = 40*index together with HomeMain's page slide, and moves the
 * selected dot to its slot. The offsets -3.1, -1.1, +1.1 and +3.1 put the dot at x 36.9, 78.9,
 * 121.1 and 163.1 for pages 1 to 4. Index 0 leaves the dot where it is.
 */
using UnityEngine;

public class Pagination : MonoBehaviour {
	//小白点
	public GameObject mDot;
	//选择小白点
	public GameObject mDotSelected;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

	///移动到一页和屏幕重叠
	public void MoveToLevelPage(int index) {
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 40*index, "LoopType", "none", "EaseType", "easeInQuad", "time", 0.6));
		switch(index) {
			case 1:
				iTween.MoveTo(mDotSelected, iTween.Hash("x", 40*index-3.1f, "LoopType", "none", "EaseType", "easeInQuad", "time", 0.6));
				break;
			case 2:
				iTween.MoveTo(mDotSelected, iTween.Hash("x", 40*index-1.1f, "LoopType", "none", "EaseType", "easeInQuad", "time", 0.6));
				break;
			case 3:
				iTween.MoveTo(mDotSelected, iTween.Hash("x", 40*index+1.1f, "LoopType", "none", "EaseType", "easeInQuad", "time", 0.6));
				break;
			case 4:
				iTween.MoveTo(mDotSelected, iTween.Hash("x", 40*index+3.1f, "LoopType", "none", "EaseType", "easeInQuad", "time", 0.6));
				break;
		}
	}
}

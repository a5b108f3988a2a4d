using UnityEngine;

public class UserHelp : MonoBehaviour {
	
	//点击关闭教程的遮罩按钮
	public tk2dButton mCoverFram;
	//教程的图片
	public tk2dSprite mHelp;

	// Use this for initialization
	void Start () {
		mCoverFram.ButtonUpEvent += OnButtonUpEvent;
		// The sprite name comes from the stored level, e.g. level 3 gives "help_3", so each level
		// needs its own help sprite.
		int tempStage = this.gameObject.AddComponent<LevelStaticData>().GetLevelIndex();
		mHelp.SetSprite("help_" + tempStage);
	}
	
	// Update is called once per frame
	void Update () {}
	
	private void OnButtonUpEvent(tk2dButton source) {
		// Tapping the cover hides the whole tutorial object.
		if(mCoverFram.Equals(source)) {
			gameObject.SetActive(false);
		}
	}
}

using UnityEngine;


public class LevelData : MonoBehaviour {
	
	public LevelData() {}
	
	///获取关卡的星星数
	public int GetLevelStar(int index) {
		// Returns -1 when the level has no stored entry. For example, level 7 is stored under
		// "star7".
		return PlayerPrefs.GetInt("star" + index,-1);
	}
	
	///修改关卡的星星数
	public void SetLevelStar(int index, int star) {
		PlayerPrefs.SetInt("star" + index, star);
	}
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
}

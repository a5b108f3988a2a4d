using UnityEngine;

public class LevelStaticData : MonoBehaviour {
	
	public LevelStaticData() {}
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	public int GetLevelIndex(){
		int sharedValue = PlayerPrefs.GetInt("LavelIndex",0);
		return sharedValue;
	}
	
	public void SetLevelIndex(int index){
		PlayerPrefs.SetInt("LavelIndex",index);
	}
}

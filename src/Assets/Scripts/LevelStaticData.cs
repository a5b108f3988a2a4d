using UnityEngine;

public class LevelStaticData : MonoBehaviour {
	
	public LevelStaticData() {}
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	public int GetLevelIndex(){
		// The key must stay "LavelIndex" exactly, or the stored current level is lost. Defaults to
		// 0 when unset.
		return PlayerPrefs.GetInt("LavelIndex",0);
	}
	
	public void SetLevelIndex(int index){
		PlayerPrefs.SetInt("LavelIndex",index);
	}
}

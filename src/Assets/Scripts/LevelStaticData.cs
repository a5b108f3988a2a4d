using UnityEngine;

public class LevelStaticData : MonoBehaviour {
	
	public LevelStaticData() {}
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	public int GetLavelIndex(){
		int sharedValue = PlayerPrefs.GetInt("LavelIndex",0);
		return sharedValue;
	}
	
	public void SetLavelIndex(int index){
		PlayerPrefs.SetInt("LavelIndex",index);
	}
}

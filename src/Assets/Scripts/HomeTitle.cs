using UnityEngine;

///主界面标题上下起伏
public class HomeTitle : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Drifts 0.3 right and 0.5 up and back, every 1.2 s, forever.
		iTween.MoveBy(this.gameObject, iTween.Hash("x", 0.3f, "y", 0.5f, "LoopType", "pingPong", "EaseType", "easeInOutQuart", "time", 1.2f));
	}
	
	// Update is called once per frame
	void Update () {}
}

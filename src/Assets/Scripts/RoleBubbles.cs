/*
 * Animates one floating bubble showing a random character sprite from role0 to role10. The bubble
 * grows from scale 0.1 and rises to y 37 at speed 3 while turning once every 9 s, and its inner
 * bubble pulses. When the rise ends, iTween calls OnDestroy, which hides and destroys the object.
 */
using UnityEngine;

public class RoleBubbles : MonoBehaviour {
	
	///泡泡里的图片
	public GameObject mBubble;
	///萌态体的图片
	public tk2dSprite mRole;
	
	// Use this for initialization
	void Start () {
		int tempRole = Random.Range(0,11);
		mRole.SetSprite("role" + tempRole);
		iTween.ScaleFrom(this.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "LoopType", "none", "EaseType", "linear", "speed", 0.015f));
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 37, "LoopType", "none",  "EaseType", "easeInQuad", "speed", 3f,"oncomplete","OnDestroy","oncompletetarget",this.gameObject));
		iTween.RotateBy(this.gameObject, iTween.Hash("z", 1, "LoopType", "loop",  "EaseType", "linear", "time", 9f));
		iTween.ScaleBy(mBubble, iTween.Hash("x", 1.1f, "y", 1.1f, "LoopType", "pingPong",  "EaseType", "linear", "time", 3f));
	}
	
	// Update is called once per frame
	void Update () {}
	private void OnDestroy() {
		this.gameObject.SetActive(false);
		Destroy(this.gameObject);
	}
}

using UnityEngine;

public class RoleBox : MonoBehaviour {
	
	///冰晶背景
	public GameObject mBg;
	///萌态精灵
	public GameObject mRole;
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		Vector3 temp = this.gameObject.transform.position;
		// Jitter is only positive, 0 to 0.01 for the background and 0 to 0.05 for the role. Each
		// frame is based on this object's own position, so the jitter never builds up. z is kept.
		mBg.transform.position = new Vector3(temp.x+Random.value*0.01f,temp.y+Random.value*0.01f,mBg.transform.position.z);
		mRole.transform.position = new Vector3(temp.x+Random.value*0.05f,temp.y+Random.value*0.05f,mRole.transform.position.z);
	}
	
	///设置萌态角色的图片
	public void SetRole(int index) {
		mRole.GetComponent<tk2dSprite>().SetSprite("role" + index);
	}
}

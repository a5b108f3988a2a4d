/*
 * Spawns ten of each bubble prefab at start, then spawns one more of each whenever its timer
 * passes. mNextTime and mNextBubblesTime hold the time of the next spawn.
 */
using UnityEngine;
///工厂定时创建冰块上的角色
public class RoleBubblesFactory : MonoBehaviour {
	
	///产生大泡泡
	public GameObject mBubbles;
	///产生小泡泡
	public GameObject mRoleBubbles;
	///上一个小泡泡的时间
	private float mNextTime;
	///上一个大泡泡的时间
	private float mNextBubblesTime;
	
	// Use this for initialization
	void Start () {
		for(int i=0;i<10;i++) {
			// Positions use whole numbers: x from -20 to 19 and y from -38 to 11.
			Instantiate(mRoleBubbles,new Vector3(Random.Range(0,40)-20,Random.Range(0,50)-38,0.01f),Quaternion.identity);
		}
		// The first new role bubble comes 2 or 3 s after start, and the first plain bubble comes
		// 1.5 to 3 s after start.
		mNextTime = Time.time + Random.Range(0,2) + 2f;
		
		for(int i=0;i<10;i++) {
			Instantiate(mBubbles,new Vector3(Random.Range(0,40)-20,Random.Range(0,50)-38,0.01f),Quaternion.identity);
		}
		mNextBubblesTime = Time.time + Random.Range(0,1.5f) + 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time >= mNextTime) {
			Instantiate(mRoleBubbles,new Vector3(Random.Range(0,40)-20,Random.Range(0,50)-38,0.01f),Quaternion.identity);
			// The integer Range(0,1) always returns 0, so a role bubble spawns every 1 s.
			mNextTime = Time.time + Random.Range(0,1) + 1f;
		}
		
		if(Time.time >= mNextBubblesTime) {
			Instantiate(mBubbles,new Vector3(Random.Range(0,40)-20,Random.Range(0,50)-38,0.01f),Quaternion.identity);
			// After the first, plain bubbles spawn every 1 to 1.5 s.
			mNextBubblesTime = Time.time + Random.Range(0,0.5f) + 1;
		}
	}
}

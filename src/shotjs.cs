/*
 * On a collision, spawns an effect and plays a sound; until that effect is destroyed three seconds
 * later, further collisions do nothing.
 */
using UnityEngine;

[System.Serializable]
public class shotjs : MonoBehaviour {
	public GameObject mypas;
	public AudioClip gSound;
	private GameObject mypast;
	public shotjs() //Constructor
	{
	}
	
	// 当一个游戏对象与支持冲撞的collider（碰撞器）接触时被调用 
	public void OnCollisionEnter (Collision collision) {
		if(mypast==null)
		{
			mypast=Instantiate(mypas, transform.position, Quaternion.identity) as GameObject;
			audio.clip = gSound;
			audio.Play();
			Destroy (mypast, 3);
		}
	}
}

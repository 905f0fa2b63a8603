/*
 * Sets the device screen sleep timeout to zero on scene start.
 */
using UnityEngine;

[System.Serializable]
public class begin : MonoBehaviour {
	public begin() //Constructor
	{
	}

	// 当游戏开始时激活
	public void Start () {
	
		Screen.sleepTimeout=0;
	}
}

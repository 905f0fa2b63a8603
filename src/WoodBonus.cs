/*
 * Once the object moves a unit up or down from its start height, adds 100 to the shared score,
 * shows an effect and removes itself.
 */
using UnityEngine;

[System.Serializable]
public class WoodBonus : MonoBehaviour {
	public GameObject EffectPrefab;  //砸中木块获得 100分
	private float y;
	private int yind;
	private GameObject ob;
	public WoodBonus() //Constructor
	{
	}

	public void Start () {
		y=transform.position.y;
		yind=1;
	}

	// Update is called once per frame
	public void Update () {
		if(yind==1){
			if(Mathf.Abs(y-transform.position.y)>=1)
			{
				scoreCon.myScore+=100;
				ob=(GameObject)Instantiate(EffectPrefab,transform.position,Quaternion.identity);
				// Stops repeat awards during the delayed destroy.
				yind=2;
				Destroy(ob,1);
				Destroy(gameObject,3);
			}
		}
	}
}

using UnityEngine;

[System.Serializable]
public class HeightBonus : MonoBehaviour {
	public GameObject EffectPrefab;  //获得 10000分的图片
	private float y;
	private int yind;       //信号量
	private GameObject ob;
	public HeightBonus() //Constructor
	{
	}

	public void Start () {
		y=transform.position.y;
		yind=1;
	}

	// Update is called once per frame
	public void Update () {
		if(yind==1){
			// A move of a full unit up or down from the start height triggers.
			if(Mathf.Abs(y-transform.position.y)>=1)
			{
				scoreCon.myScore+=10000;
				ob = Instantiate(EffectPrefab,transform.position,Quaternion.identity) as GameObject;
				yind=2;
				Destroy(ob,1);
				Destroy(gameObject,3);
			}
		}
	}
}

using UnityEngine;

[System.Serializable]
public class HeightBonus : MonoBehaviour {
	public GameObject EffectPrefab;  //获得 10000分的图片
	private int y;
	private int yind;       //信号量
	private GameObject ob;
	public HeightBonus() //Constructor
	{
	}

	public void Start () {
		y=(int)transform.position.y;
		yind=1;
	}

	// Update is called once per frame
	public void Update () {
		if(yind==1){
			// Start height is truncated toward zero: 2.7 stores 2, so rising to 3 or falling to 1
			// triggers.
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

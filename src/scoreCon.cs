using UnityEngine;
using System.Collections;

[System.Serializable]
public class scoreCon : MonoBehaviour {
	public static int myScore;	  		//当前分数
	public exSpriteFont digit;	  		//基分
	public exSpriteFont dedigit;	  		//当前分数
	public AudioClip gSound;		//过关声音
	public GameObject myDigit1;   		//获得3000分图片
	public GameObject myDigit2;	  		//获得1000分图片
	public GameObject myDigit3;	  		//过关图片
	private int hs;				//游戏后的值
	
	/// <summary>
	/// Static; holds the score that last showed a banner, so each 10000 band shows it once.
	/// </summary>
	public static int lastMilestone;		//记录是否获得更新分是否在1000过关后获得3000分
	
	public scoreCon() //Constructor
	{
	}
	
	// Use this for initialization
	public void Start () {
		hs=0;
		if(PlayerPrefs.HasKey("HighScore")){
			hs=PlayerPrefs.GetInt("HighScore");		//获得游戏前的最高分
		}
		
		digit.text=hs.ToString();
	}
	
	// Update is called once per frame
	public void Update () {
		GameObject pig=GameObject.FindWithTag("pig");
		 //记录第3关后的状态
		if(myScore/10000%4==3&&lastMilestone/10000!=myScore/10000){
			myDigit1.active=true;				//显示3000
			lastMilestone=myScore;
		}
		if(myScore/10000%4==1&&lastMilestone/10000!=myScore/10000){
			DianJinPlatform.showcha();
			myDigit2.active=true;
			lastMilestone=myScore;
		}
		// No "pig"-tagged object left means the level is cleared.
		if(pig==null){								//游戏过关
			if(PlayerPrefs.GetInt("HighScore")<myScore){
				PlayerPrefs.SetInt("HighScore",myScore);
				digit.text=myScore.ToString();
			}
			// The clear sound plays once, when the clear picture first shows.
			if(!myDigit3.active)
				StartCoroutine(PlaySound(gSound));
			myDigit3.active=true;					
			myDigit1.active=false;							
			myDigit2.active=false;
			 
		}
		if(hs<myScore){								//获得当前最高分
			digit.text=myScore.ToString();
			hs=myScore;
		}
		
		dedigit.text=myScore.ToString();			//获得当前分
	}
	public IEnumerator PlaySound (object soundName) {
		// Skipped while a clip plays, so per-frame calls don't restart it.
		if(!audio.isPlaying){
			audio.clip=(AudioClip)soundName;
			audio.Play();
			// Wait for the sound to finish playing.
			yield return new WaitForSeconds (audio.clip.length);
		}
	}
}

using UnityEngine;

/// <summary>
/// Every button carries this script; its tag picks the action on click.
/// </summary>
[System.Serializable]
public class MenuButton : MonoBehaviour {
	public MenuButton() //Constructor
	{
	}

	/// <summary>
	/// Static, so it survives scene loads; "start" sets it to 1, "back" reloads it and "next" increments it first.
	/// </summary>
	public static int LevelIndex=1;  		//判断场景次数来记录他的次数添加难度
	public exSpriteFont BirdCountText;   		//记录小鸟个数
	public exSpriteFont loads;
	public AudioClip gSound;		//吃到获得小鸟音效
	public GameObject BonusPanel; 			//左下角6个球雨
	// Update is called once per frame
	public void Update () {
		if(Input.GetMouseButtonDown(0)){	
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit s = new RaycastHit();
			// Only this object's own collider, within 10 units, counts as a hit.
			if(collider.Raycast(r,out s,10)){
				if(gameObject.tag=="ad"){      			//吃到小视频获得奖励
				
					gameObject.active=false;
					sling.birdNumber++;
					BirdCountText.text="*"+sling.birdNumber.ToString();
				}
				else if(gameObject.tag=="adf"){                  //失败图片奖励
					gameObject.active=false;
					BonusPanel.active=true;
					audio.clip = gSound;
					audio.Play();
					// Sling launches its next shot at 18 and then resets this to 7.
					sling.launchForce=18;
				}
				else if(gameObject.tag=="start"){           //点击开始游戏图片
					loads.active=true;
					LevelIndex=1;
					Application.LoadLevel(1);
				}
				else if(gameObject.tag=="more"){			//点击更多游戏图片
					DianJinPlatform.moregame();
					
				}
				else if(gameObject.tag=="exit"){
					
					
					DianJinPlatform.exitgame();
				}
				else if(gameObject.tag=="back")       		//重玩
				{
					DianJinPlatform.showcha();       		//显示插屏
					loads.active=true;
					gameObject.active=false;
					Application.LoadLevel(LevelIndex);
				}
				else if(gameObject.tag=="next")       		//下一关
				{  
					DianJinPlatform.showcha();       		//显示插屏
					loads.active=true;
					gameObject.active=false;
					LevelIndex++;                       		//打点击第n+1关
					Application.LoadLevel(LevelIndex);
				}  
				else if(gameObject.tag=="zhu")              //回主界面
				{
					DianJinPlatform.showcha();       		//显示插屏
					loads.active=true;
					Application.LoadLevel(0);
				} 
			}
		}
	}
}

/*
 * Runs the slingshot: a press on the sling spawns a kinematic bird, dragging pulls it back up to
 * 5.5 units and draws the band, and release launches it with a velocity built from direction,
 * launchForce and pull distance. The statics birdNumber and launchForce are also changed by
 * MenuButton.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class sling : MonoBehaviour {
	public GameObject bird;               //小鸟
	public AudioClip SlingShotSound;      //点击小鸟音效
	public AudioClip flyingSound;         //飞出去音效
	public Color myColor;		              //弹弓线的颜色
	public exSpriteFont BirdCountText;               //小鸟个数
	private GameObject shot;                                //小鸟
	private Vector3 lastKnownPosition;
	
	private Vector3 direction;
	private float magnitude;

	private bool isClicked;		
	/// <summary>
	/// Reset to 7 after each launch, so a raised 18, which also picks the afa2 animation, lasts one
	/// shot.
	/// </summary>
	public static float launchForce=7;                         //着弹能力
	public static int birdNumber=2; 	//小鸟基数
	public static bool isSrawing;		 
	public static bool isJump;	 
	public GameObject myBird;
	private LineRenderer lineRenderer;
	private int index;

	public sling() //Constructor
	{
	}

	public void Start () {
		Screen.sleepTimeout=0;
		birdNumber=3;
		lineRenderer = gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
		lineRenderer.enabled=false;
		lineRenderer.SetWidth(0.3f,0.3f);
		lineRenderer.SetVertexCount(3);
		lineRenderer.material.color=myColor;
	}
	
	// Update is called once per frame
	public void Update () {
		bool down = Input.GetMouseButton(0);		
		if(birdNumber>0)
		{
		   if (!isClicked)
		   {
		     if (down)                					 //小鸟出现
		     {
		     	Ray r=Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
			
					if(collider.Raycast(r,out hit,10))
					{
						isClicked=true;

						// Cleared only on release, so one bird exists per pull.
						if(index==0)
						{
							index=1;
							shot = Instantiate (bird, transform.position, Quaternion.identity) as GameObject;
							Physics.IgnoreCollision(shot.collider,GetComponent(typeof(Collider)) as Collider);
							shot.rigidbody.isKinematic=true;
							if(launchForce==18){
								(shot.GetComponent(typeof(exSpriteAnimation))as exSpriteAnimation).Play("afa2");
							}
							else{
								(shot.GetComponent(typeof(exSpriteAnimation))as exSpriteAnimation).Play("afa");
							}
							myBird.active=false;
							GameObject a=GameObject.Find("yu");
							if(a!=null){
								a.active=false;
							}
						}
					}
			     }
			    }
				else
				{	
					if(down)                  					//弹弓
					{
						Vector3 lastDirection = direction;
						lastKnownPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0.8f));

						// With the sling at the origin and the pointer at (-3,-4) in the same
						// plane, direction is (0.6,0.8) and magnitude 5; at (-6,-8) magnitude
						// clamps to 5.5, placing the bird at (-3.3,-4.4).
						direction = transform.position - lastKnownPosition;
						direction.Normalize();
						
						magnitude = Mathf.Min(Vector3.Distance(transform.position, lastKnownPosition),5.5f);
						shot.transform.position=transform.position +  direction * -magnitude;
												
						
						lineRenderer.enabled=true;
						lineRenderer.SetPosition(0,new Vector3(-9.9f,-4.3f,0));
						lineRenderer.SetPosition(1,shot.transform.position);
						lineRenderer.SetPosition(2,new Vector3(-8.57f,-4.25f,0));
						// The sound replays only when the pull direction changes, and PlaySound
						// skips it while another clip plays.
						if(direction!=lastDirection) StartCoroutine(PlaySound(SlingShotSound));
					}
					else 							       //另一个小鸟生成
					{
						// Finds a bird launched earlier, since the current shot is tagged only
						// below, and removes it after three seconds.
						GameObject j=GameObject.FindWithTag("birdclone");
						if(j!=null){
							Destroy(j,3);
						}
						lineRenderer.enabled=false;
					
						shot.collider.isTrigger=false;
						shot.rigidbody.isKinematic=false;
	
						// Example: magnitude 5.5 with the default force 7 gives speed 38.5 along
						// direction; z is zeroed to keep the flight in the plane.
						Vector3 f = direction * launchForce * magnitude;
						f.z=0;
						shot.rigidbody.velocity=(f);				//速度
						shot.rigidbody.useGravity=true;				//受重力影响
						if(audio.isPlaying) audio.Stop();
						StartCoroutine(PlaySound(flyingSound));
						shot.tag="birdclone";
						isClicked=false;
						// At zero, the outer check blocks all further spawning.
						birdNumber-=1;
						BirdCountText.text="*"+birdNumber.ToString();
						launchForce=7;
						if(birdNumber>0)
							StartCoroutine(RespawnBird());   
						index=0;
					}
				}
		}
	}

	
	public IEnumerator RespawnBird () {
		yield return new WaitForSeconds(2);
		myBird.active=true;
	}
	
	public IEnumerator PlaySound (object soundName) {
		// Skips entirely while a clip plays, which is why launch stops the audio first.
		if(!audio.isPlaying){
			audio.clip=(AudioClip)soundName;
			audio.Play();
			// Wait for the sound to finish playing.
			yield return new WaitForSeconds (audio.clip.length);
		}
	}
		
	// LateUpdate is called once per frame (better used for camera stuff)
	public void LateUpdate () {
		// GetKey stays true while held, reloading the level index from MenuButton each frame.
		if(Input.GetKey(KeyCode.Escape)){
			DianJinPlatform.showcha();
			Application.LoadLevel(MenuButton.LevelIndex);
		}
	}
}

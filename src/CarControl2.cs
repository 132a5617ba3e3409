/*
 * Drives the player's car from keyboard or touch input, keeps the coin count, distance and a
 * shrinking fuel bar, and ends the run with a game-over or level-complete screen. FixedUpdate
 * reads the car's roll into palat, picks the throttle h and powers both wheel hinge motors while
 * the car is fuelled and upright, and otherwise starts GameOver. Update measures speed, adds
 * distance and drains or refills the bar. OnTriggerEnter feeds coins, fuel pickups and the finish
 * line into the shared fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarControl2 : MonoBehaviour
{
	
	public GameObject RightWheel;
	public GameObject LeftWheel;
	public static int h;
	public Vector2 force;
	public Transform car;
	public Transform ccamera;
	
	public static float speed;
	public static float vel;
	public GUITexture guibar;
	/// <summary>
	/// Fuel level, also used directly as the bar's x scale; full is 0.12, and below 0.005
	/// FixedUpdate stops driving.
	/// </summary>
	float strpos;
	bool isfuel;
	public static int cuestr;
	
	// coin + distance part
	public static int coincounter;
	int dst;
	public static float distancecounter;
	string text,text1;
	public GUIText coin;
	public GUIText distance;
	public GUIText totalcoin;
	public GUIText totaldistance;
	
	Vector3 trigfunction;
	public static bool palat;
	
	public GameObject fuleover;
	
	public bool lvlcomplete;
	public GameObject lvlcomplete_menu;
	
	public GameObject gameover_menu;
	
	public GameObject speedo22;
	
	public GameObject pause_menu;
	
	//for level
	int currentlevel;
	int total_coins;
	
	public AudioClip Coins_Sound;
	
	public GUITexture pause_texture;
	
	public GameObject lvlcmpl;
	
	int cur_car;
	
	public CarControl2()
	{
		strpos = 0.12f;
		
	}
	public virtual bool IsMobile()
	{
		bool ismob;
		
		ismob = Application.platform == RuntimePlatform.Android;
		
		if(!ismob)
		{
			ismob = Application.platform == RuntimePlatform.IPhonePlayer;
		}
		
		return ismob;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		// These counters are static, so they keep their values across scene loads unless reset
		// here; the time scale is reset because both end screens freeze it at 0.
		coincounter = 0;
		
		distancecounter = 0;
		
		Time.timeScale = 1;
		
		h = 0;
		Vector3 temp = rigidbody.centerOfMass;
		temp.y -= 0.4f;
		rigidbody.centerOfMass = temp;
		
		vel=10;
		
		lvlcomplete = false;
		
		if(MenuSound.is_Sound_On)
		{
			GameObject.Find("GameMusic").SendMessage("GameMusicOn");	
		}else
		{
			GameObject.Find("GameMusic").SendMessage("GameMusicOff");
		}
	}
	
	public virtual void FixedUpdate ()
	{
		// The x sign of the car's local right axis shows which way it faces: a 120 degree roll
		// about z gives cos 120 = -0.5, so palat becomes true, while exactly 0 keeps the previous
		// value.
		trigfunction = car.TransformDirection(Vector3.right);
		force.Set(trigfunction.x, trigfunction.y);
		
		if(trigfunction.x < 0)
		{
			palat = true;	
		}
		if(trigfunction.x > 0)
		{
			palat = false;	
		}
		
		
		
		if(lvlcomplete)
		{
			h = 0;
			speed = 0;
			PlayerPrefs.SetInt("gameover",1);
		}
		
if(IsMobile() == false)
{			
			h = (int)Input.GetAxisRaw("Horizontal");
			
			if(Input.GetButton("Fire1"))
				{
		
										// DeltaAngle gives the signed turn back to upright, in
										// -180..180; past 10 degrees an impulse of the angle cubed
										// is applied, and the odd power keeps the sign (20 gives
										// 8000, -30 gives -27000).
										float angle = Mathf.DeltaAngle(transform.eulerAngles.z, 0);
										 
										if(Mathf.Abs(angle) > 10)
											rigidbody.AddTorque(0, 0, angle*angle*angle, ForceMode.Impulse);
				}
		}else
		{
		
			// Forward wins when both screen halves are held, because istouchF is checked first.
			if(CarSpeedControl.istouchF)
			{
				h = 1;
			}else if(CarSpeedControl.istouchB)
			{
				h = -1;
			}else
			{
				h = 0;
			}
		}
		JointMotor jointMotor;
		// If the fuel is too low, the car is flipped or the level is done, a new GameOver
		// coroutine starts on every fixed step for as long as that holds.
		if(strpos >= 0.005f && !palat && !lvlcomplete)
		{
			// JointMotor is a struct, so this copy is edited and then assigned back to both hinge
			// joints, which get identical settings.
			jointMotor = LeftWheel.hingeJoint.motor;
		
			// Force is 50 with any input and 0 without; h = 1 gives target velocity -10000 and h =
			// -1 gives 10000.
			jointMotor.force =  (h==0?0:1) * 50;
			jointMotor.freeSpin = false;
			
			if(vel < 5000)
				vel += vel * Time.deltaTime;
				
			jointMotor.targetVelocity = -h * 10000;
		
			LeftWheel.hingeJoint.useMotor = (h != 0);
			LeftWheel.hingeJoint.motor = jointMotor;
			RightWheel.hingeJoint.useMotor = (h != 0);
			RightWheel.hingeJoint.motor = jointMotor;
		
			rigidbody.AddRelativeTorque (0, 0, -h*6000);
			PlayerPrefs.SetInt("gameover",0);
		}else
		{
			StartCoroutine(GameOver());
		}
	}
	
	public virtual void Update()
	{
		// for speed
		speed = rigidbody.velocity.x;
		if(speed < 0)
		{
			speed = -speed;
		}
		
		// for coins
		text = coincounter.ToString (); // converting integer to string
		coin.text = text;
		
		// 10 units/s over a 0.02 s frame adds 0.2; the label shows the truncated whole number.
		distancecounter += speed * Time.deltaTime;	
		
		dst = (int)distancecounter;
		text1 = dst.ToString();// converting integer to string
		distance.text = text1 + "m";
		
		
		// Drain is proportional to speed: at 20 each frame removes 0.0001, so a full 0.12 bar
		// drops below 0.005 after 1150 frames. The bar also shifts left by half the width it
		// loses. Draining goes on down to 0.001.
		if(strpos >= 0.001f && !isfuel)
		{	
			vel = speed;
			if(vel > 0)
			
			{
				strpos -= 0.000005f * vel;
				cuestr--;
				guibar.transform.localScale = new Vector3(strpos,0.04f,0);			
				float newx = guibar.transform.position.x - 0.0000025f * vel;
				Vector3 newpos = guibar.transform.position;
				newpos.x = newx;
				guibar.transform.position = newpos;
			
			}else
			{
				strpos -= 0.000005f * -vel;				
				cuestr--;
				guibar.transform.localScale = new Vector3(strpos,0.04f,0);
				float newx = guibar.transform.position.x - 0.0000025f * -vel;
				Vector3 newpos = guibar.transform.position;
				newpos.x = newx;
				guibar.transform.position = newpos;
			
			}
		}else if(isfuel)
		{
			strpos = 0.12f;
			guibar.transform.localScale = new Vector3(strpos,0.04f,0);
			float newx = 0.12f;
			Vector3 newpos = guibar.transform.position;
			newpos.x = newx;
			guibar.transform.position = newpos;	
			
			isfuel = false;
		}
	}
	
	public virtual void LateUpdate()
	{
		// Runs after Update so the camera uses this frame's car position, staying 5 units toward
		// +x on the x axis only.
		float x = transform.position.x + 5;
		
		Vector3 temp = ccamera.transform.position;
		temp.x = x;
		ccamera.transform.position = temp;	
	}
	 
    public virtual void OnTriggerEnter ( Collider other  )
    {
	
		if(other.gameObject.tag == "Coin"){
		coincounter ++;
       
			if(MenuSound.is_Sound_On)	
			{
				audio.PlayOneShot(Coins_Sound,0.5f);
	   		}

      		Destroy(other.gameObject);	
		}else
		if(other.gameObject.tag == "Coin5"){
			coincounter += 5;
			if(MenuSound.is_Sound_On)	
			{
				audio.PlayOneShot(Coins_Sound,0.5f);
	   		}
			Destroy(other.gameObject);	
		}else
		if(other.gameObject.tag == "Coin10"){
			coincounter += 10;
			if(MenuSound.is_Sound_On)	
			{
				audio.PlayOneShot(Coins_Sound,0.5f);
	   		}
			Destroy(other.gameObject);	
		}else
		if(other.gameObject.tag == "Coin20"){
			 coincounter += 20;
			 if(MenuSound.is_Sound_On)	
			{
				audio.PlayOneShot(Coins_Sound,0.5f);
	   		}
			 Destroy(other.gameObject);	
		}else
		if(other.gameObject.tag == "finish"){
			print ("level completed");
			lvlcomplete = true;
			AdsManager.SharedObject().ShowAdmobInterstitial();
			lvlcmpl.SetActive(true);	
			speedo22.active = false;
			pause_menu.SetActive(false);
			PlayerPrefs.SetInt("gameover",1);
			Time.timeScale = 0;
		}
		
		if(other.gameObject.tag == "fuel")
		{
			if(MenuSound.is_Sound_On)	
			{
				audio.PlayOneShot(Coins_Sound);
	   		}
			isfuel = true;
			Destroy(other.gameObject);	
		}
    }
	/// <summary>
	/// Coins with solid colliders count here too, one each and without sound.
	/// </summary>
	public virtual void OnCollisionEnter( Collision  theCollision  )  
	{
		if (theCollision.gameObject.tag == "Coin"){
		    coincounter ++;
		    Destroy(theCollision.gameObject);
		}
		 
    }
	
	/// <summary>
	/// Copies the on-screen coin and distance strings into the summary and marks the level cleared
	/// under a level1_ or level2_ key when the scene_N flag is 1 and the stored scene equals N. The
	/// 0.5 s wait counts scaled time, so it has to end before the time scale is set to 0.
	/// </summary>
	public virtual IEnumerator LevelComplete()
	{
		lvlcomplete = true;
		PlayerPrefs.SetInt("gameover",1);
		// for coins
		text = coincounter.ToString (); // converting integer to string
		totalcoin.text = "Total Coins : " + coin.text;
		
		text1 = dst.ToString();// converting integer to string
		totaldistance.text = "Total Distance : " + distance.text;
		
		speed = 0;
		h = 0;
		
		if(PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
		{
			Debug.Log("scene_0");
			Debug.Log("level1_"+GallaryLevel.cur_level);
			PlayerPrefs.SetInt("level1_"+GallaryLevel.cur_level,1);	
		}
		
		if(PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
		{
			Debug.Log("level2_"+GallaryLevel.cur_level);
			PlayerPrefs.SetInt("level2_"+GallaryLevel.cur_level,1);	
		}
		
		
		
		currentlevel = PlayerPrefs.GetInt("level_"+GallaryLevel.cur_level);
		
		
		lvlcomplete_menu.SetActiveRecursively(true);
		speedo22.active = false;
		
		AdsManager.SharedObject().ShowAdmobInterstitial();
		pause_texture.active = false;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 0;
		
		if(MenuMusic.is_Music_On)
		{
			GameObject.Find("GameMusic").SendMessage("GameMusicOn");	
		}else
		{
			GameObject.Find("GameMusic").SendMessage("GameMusicOff");
		}
		
		PlayerPrefs.SetString("HZshow","true");
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Fills the summary texts and then waits 0.5 s. The panel, the ad and the freeze appear only
	/// if the car is still flipped, or out of fuel, after that wait.
	/// </summary>
	public virtual IEnumerator GameOver()
	{	
		// for coins
		text = coincounter.ToString (); // converting integer to string
		totalcoin.text = "Total Coins : " + coin.text;
		
		text1 = dst.ToString();// converting integer to string
		totaldistance.text = "Total Distance : " + distance.text;
		
		speed = 0;
		h = 0;
		
		// WaitForSeconds uses scaled time, so if another path freezes time first, the rest of this
		// coroutine stays suspended.
		yield return new WaitForSeconds(0.5f);
		if(palat || strpos < 0.005f)
		{
			print ("Gameover panel activated");
			gameover_menu.SetActive(true);
			
			speedo22.active = false;
			
			AdsManager.SharedObject().ShowAdmobInterstitial();
			Time.timeScale = 0;
			PlayerPrefs.SetInt("gameover",1);
			pause_menu.SetActive(false);
			pause_texture.active = false;
		
			Time.timeScale = 0;
			
			// The run's coins are added to the stored total that the showroom reads and spends.
			total_coins = PlayerPrefs.GetInt("coins");
			total_coins += coincounter;
			PlayerPrefs.SetInt("coins",total_coins);
			
			if(MenuMusic.is_Music_On)
			{
				GameObject.Find("GameMusic").SendMessage("GameMusicOn");	
			}else
			{
				GameObject.Find("GameMusic").SendMessage("GameMusicOff");
			}
		}
		
		PlayerPrefs.SetString("HZshow","true");
		PlayerPrefs.Save();
	}

}

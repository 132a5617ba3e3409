/*
 * Turns touches into the forward and back flags that CarControl2 reads on mobile, and swaps the
 * pedal texture while the touch button is pressed. A stationary touch on the right half sets
 * istouchF and one on the left sets istouchB, while a touch in any other phase clears both.
 */
using UnityEngine;

[System.Serializable]
public class CarSpeedControl : MonoBehaviour
{
	public CarControl2 car;
	public GUITexture padel_guitexture;
	public GUITexture touch_guitexture;
	
	public Texture2D[] level_tex2d;
	
	public static bool istouchF;
	public static bool istouchB;
	
	// Use this for initialization
	public virtual void Start ()
	{
	
	}
	
	
	
	public virtual void Update()
	{
		if(Input.touchCount > 0)
		{
			foreach(Touch toch in Input.touches)
			{
				if (toch.phase == TouchPhase.Stationary){
					// Screen.width/2 is integer division; a touch exactly on the centre line sets
					// neither flag.
					if(toch.position.x > Screen.width/2)
					{
						istouchF = true;
					}else if(toch.position.x < Screen.width/2)
					{
						istouchB = true;
					}
				}else{
					// With several touches, a non-stationary one later in the list clears flags
					// set by an earlier stationary one.
					istouchB = false;
					istouchF = false;	
				}
			
				if(toch.phase == TouchPhase.Began)
				{
					if(touch_guitexture.HitTest(toch.position))
					{
						padel_guitexture.texture = level_tex2d[1];
					}
				}
		
				if(toch.phase == TouchPhase.Ended)
				{
					padel_guitexture.texture = level_tex2d[0];
				}
			
			}
		}
		
		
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
	
}

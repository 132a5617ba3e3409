/*
 * Acts as one button of the car showroom, its role (next, previous or buy) set by cargallary.
 * Every instance shares the static cur_car index. Presses come from touch on mobile and from mouse
 * events elsewhere, and both paths end in buttonAction. Ownership is kept in PlayerPrefs as car_N,
 * the chosen car as car and the balance as coins.
 */
using UnityEngine;
using System.Collections;

public enum CAR_GALLARY
{
	CAR_NEXT,
	CAR_PREV,
	CAR_BUY,


}

[System.Serializable]
public class GallaryCar : MonoBehaviour
{
	
	
	
	public CAR_GALLARY cargallary = CAR_GALLARY.CAR_NEXT;
	
	public GUITexture car_gallery;
	public Texture2D[] car_tex;
	
	public Texture2D[] car_tex2d;
	
	public GUITexture car_texture;
	
	
	public GUITexture lock_texture;
	public GUITexture buy_texture;
	public GUITexture next_texture;
	
	public GUIText coins;
	public GUIText car_coins;
	public GUIText no_coins;
	
	public AudioClip Sound;
	
	/// <summary>
	/// Index into car_tex of the car on show; it is static, so every button works on the same car,
	/// and only a CAR_NEXT instance's Start resets it to 0.
	/// </summary>
	public static int cur_car;
	
	public static int total_coins;
	
	
	
	
	public static bool is_car_unlock;
	
	// Use this for initialization
	
	
	public virtual void Start () 
	{
		if(MenuMusic.is_Music_On)
		{
			GameObject.Find("MainMusic").SendMessage("MainMenuMusicOn");	
		}else
		{
			GameObject.Find("MainMusic").SendMessage("MainMenuMusicOff");
		}
		
		if(cargallary == CAR_GALLARY.CAR_NEXT)
			cur_car = 0;
		
		PlayerPrefs.SetInt("scene",cur_car);
		// Every showroom load keeps the coin balance and the cars bought, and sets car_0 unowned,
		// "car" to 0 and car_3 owned.
		PlayerPrefs.SetInt("car_0",0);
		PlayerPrefs.SetInt("car",0);
		
		
		PlayerPrefs.SetInt("car_3",1);	// this car is purchased
		
		no_coins.active = false;
		// If the car on show is owned, the buy, price and lock elements are hidden.
		if(PlayerPrefs.GetInt("car_"+cur_car) == 1)
		{
			buy_texture.active = false;
			no_coins.active = false;
			coins.active = true;
			
			car_coins.active = false;
			lock_texture.active = false;
		}
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(Application.platform == RuntimePlatform.Android ){
			if(Input.GetKeyUp(KeyCode.Escape))
			Application.Quit();
		}
		
		// The balance is read again every frame, so coins earned in a run or spent here show
		// without extra calls.
		total_coins = PlayerPrefs.GetInt("coins");
		coins.text = string.Empty + total_coins;
		
		
		if(Input.touchCount > 0)
		{
			foreach(Touch toch in Input.touches)
			{
					// A touch that begins on the button shows the pressed texture and any ending
					// touch restores it, but only a touch ending on the button runs the action, so
					// a press dragged off is dropped.
					if(toch.phase ==	TouchPhase.Began)
					{
						if(car_texture.HitTest(toch.position))
						{
							if(MenuSound.is_Sound_On)	
							{
				audio.PlayOneShot(Sound,1);
			    			}
							car_texture.texture = car_tex2d[1];
						}
					}
		
					if(toch.phase == TouchPhase.Ended)
					{
						car_texture.texture = car_tex2d[0];
						if(car_texture.HitTest(toch.position))
						{
							StartCoroutine(buttonAction());
								
						}
					}
			}
		}
		
	}
	/// <summary>
	/// Gives the same press feedback on desktop; on mobile the touch code in Update handles it
	/// instead.
	/// </summary>
	public virtual void OnMouseEnter ()
	{
		if(IsMobile() == false)
		{
			if(MenuSound.is_Sound_On)	
			{
				audio.PlayOneShot(Sound,1);
	   		 }
			car_texture.texture = car_tex2d[1];
		}
	}
	public virtual void OnMouseExit ()
	{
		if(IsMobile() == false)
		{
			car_texture.texture = car_tex2d[0];
		}
	}
	public virtual void OnMouseUp ()
	{
		if(IsMobile() == false)
		{
			StartCoroutine(buttonAction());	
		}
	}
	
	public virtual IEnumerator buttonAction()
	{
		switch(cargallary)
		{
			case CAR_GALLARY.CAR_NEXT:
				// Next stops at the last texture: with four textures cur_car reaches at most 3. An
				// owned car becomes the selected car and shows the next button, while an unowned
				// one shows the lock, buy button and price.
				if(cur_car < car_tex.Length -1)
				{
					Debug.Log ("p1 = "+cur_car);
					cur_car ++;
					Debug.Log ("p2 = "+cur_car);
					car_gallery.texture = car_tex[cur_car];
					
					if(PlayerPrefs.GetInt("car_"+cur_car) == 1)
					{
						
						
						is_car_unlock = true;
						PlayerPrefs.SetInt("car",cur_car);	// Imp this car to show ass body in main game
						next_texture.active = true;
						lock_texture.active = false;
						buy_texture.active = false;
						car_coins.active = false;
						
						no_coins.active = false;
						
					}else
					{
						
						is_car_unlock = true;
						next_texture.active = false;
						lock_texture.active = true;
						buy_texture.active = true;
						car_coins.active = true;
					}
				}
				
			break;
			
			case CAR_GALLARY.CAR_PREV:
				// Previous stops at index 0.
				if(cur_car > 0)
				{
					
					cur_car --;
					car_gallery.texture = car_tex[cur_car];
					Debug.Log(string.Empty + cur_car);
					
					if(PlayerPrefs.GetInt("car_"+cur_car) == 1)
					{
						is_car_unlock = true;
						next_texture.active = true;
						
						
						PlayerPrefs.SetInt("car",cur_car);	// Imp this car to show ass body in main game
						
						lock_texture.active = false;
						buy_texture.active = false;
						car_coins.active = false;
						
						no_coins.active = false;
					}else
					{
						is_car_unlock = false;
						next_texture.active = false;
						lock_texture.active = true;
						buy_texture.active = true;
						car_coins.active = true;
					}
				}
			
			break;	
			
			case CAR_GALLARY.CAR_BUY:
				// Cars 1 and 2 cost 10000 and car 3 costs 30000; car 0 has no branch. With 12000
				// coins, buying car 1 leaves 2000, marks car_1 owned and selects it. Short of the
				// price, no_coins shows for 2 seconds, and because the wait runs inside this
				// coroutine, other presses still work meanwhile.
				total_coins = PlayerPrefs.GetInt("coins");
				
				if(cur_car == 1)
				{
					if(total_coins >= 10000)
					{
						total_coins -= 10000;
						PlayerPrefs.SetInt("car_"+cur_car,1);
						PlayerPrefs.SetInt("coins",total_coins);
						
						buy_texture.active = false;
						
						PlayerPrefs.SetInt("car",cur_car);	// this car to show ass body in main game
						
						next_texture.active = true;
						lock_texture.active = false;
						car_coins.active = false;
						
					}else
					{
						no_coins.active = true;
						yield return new WaitForSeconds(2f);
						no_coins.active = false;
					}
					
				}else
				if(cur_car == 2)
				{
					if(total_coins >= 10000)
					{
						total_coins -= 10000;
						PlayerPrefs.SetInt("car_"+cur_car,1);
						PlayerPrefs.SetInt("coins",total_coins);
						PlayerPrefs.SetInt("car",cur_car);
						
						buy_texture.active = false;
						next_texture.active = true;
						
						PlayerPrefs.SetInt("car",cur_car);
						
						lock_texture.active = false;
						car_coins.active = false;
						
						
					}else
					{
						no_coins.active = true;
						yield return new WaitForSeconds(2f);
						no_coins.active = false;
					}
				}else
				if(cur_car == 3)
				{
					if(total_coins >= 30000)
					{
						total_coins -= 30000;
						PlayerPrefs.SetInt("car_"+cur_car,1);
						PlayerPrefs.SetInt("coins",total_coins);
						PlayerPrefs.SetInt("car",cur_car);
						next_texture.active = true;
						buy_texture.active = false;
						lock_texture.active = false;
						car_coins.active = false;
					}else
					{
						no_coins.active = true;
						yield return new WaitForSeconds(2f);
						no_coins.active = false;
					}
				}
			break;	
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

/*
 * Toggles the sound-effects setting with a GUITexture button, storing it in the static is_Sound_On
 * and the PlayerPrefs key "sound" without messaging any audio object. Other code reads is_Sound_On
 * directly; Pause_Menu uses it when resuming to choose whether game music plays. Start restores
 * the saved value, Update toggles on touch, and OnMouseUp toggles on desktop.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MenuSound : MonoBehaviour {
	public GUITexture menuSound;
	public Texture2D[] Sound_tex_on;
	public Texture2D[] Sound_tex_off;
	public static bool is_Sound_On;
	public AudioClip click;
	public static bool is_touch_on_btn;

	public virtual void Start () {
		// A missing key reads as 0, so the first run writes the marker and defaults sound to on.
		if(PlayerPrefs.GetInt("is_first time sound install ")==0){
			
			PlayerPrefs.SetInt("is_first time sound install ",1);
			PlayerPrefs.SetInt("sound",1);
			is_Sound_On = true;
		}
		if(PlayerPrefs.GetInt("sound")==1)
		{
			is_Sound_On=true;
		}else
			is_Sound_On=false;

		if(is_Sound_On){
			Debug.Log("sound on");
			menuSound.texture=this.Sound_tex_on[0];
		}else{
			Debug.Log("sound on");
			menuSound.texture=this.Sound_tex_off[0];

		}
	}

	public virtual void Update () {
		if(Input.touchCount >0){
			foreach(Touch touch in Input.touches){
				if(touch.phase==TouchPhase.Began){
					// HitTest checks the touch position against the button's screen rectangle;
					// touches elsewhere are ignored.
					if(menuSound.HitTest(touch.position)){

						if(is_Sound_On){
							is_Sound_On=false;
							
							// Because the flag was just set false, the off icon is chosen and no
							// click plays.
							if(is_Sound_On){
								Debug.Log("sound on selector");
								menuSound.texture=this.Sound_tex_on[0];
							}else{
								Debug.Log("sound off selector");
								menuSound.texture=this.Sound_tex_off[0];
							}
							if(is_Sound_On) audio.PlayOneShot(click);
							
							PlayerPrefs.SetInt("sound",0);
						}else{
							is_Sound_On=true;
							if(is_Sound_On) menuSound.texture=this.Sound_tex_on[0]; else menuSound.texture=this.Sound_tex_off[0];
							
							PlayerPrefs.SetInt("sound",1);
						}
					}
				}
			}
		}
	}

	public virtual void OnMouseEnter () {
		if(is_Sound_On){
			Debug.Log("sound on selector");
			menuSound.texture=this.Sound_tex_on[0];
		}else{
			Debug.Log("sound off selector");
			menuSound.texture=this.Sound_tex_off[0];
		}
		if(is_Sound_On) audio.PlayOneShot(click);
	}	
	public virtual void OnMouseExit () {
		if(is_Sound_On){
			Debug.Log("sound on selector");
			menuSound.texture=this.Sound_tex_on[0];
		}else{
			Debug.Log("sound off selector");
			menuSound.texture=this.Sound_tex_off[0];
		}
	}

	public virtual void OnMouseUp () {
		// On mobile this returns without toggling, leaving that to the touch handling in Update.
		if(!IsMobile()){
			if(is_Sound_On){	
				is_Sound_On=false;
				menuSound.texture=this.Sound_tex_off[0];
				audio.PlayOneShot(click);				
				PlayerPrefs.SetInt("sound",0);
			}else{
				is_Sound_On=true;
				menuSound.texture=this.Sound_tex_on[0];
				PlayerPrefs.SetInt("sound",1);
			}
		}

	}

	public virtual bool IsMobile (){
		var isMobile=(Application.platform == RuntimePlatform.IPhonePlayer);
		if(!isMobile){
			isMobile=(Application.platform == RuntimePlatform.Android);
		}
		return isMobile;
	}


}

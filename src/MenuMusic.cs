/*
 * Toggles main-menu music through a GUITexture button, keeping the choice in the static
 * is_Music_On and the PlayerPrefs key "music" so it survives restarts. Start restores the saved
 * state and tells the object named MainMusic to turn music on or off. On mobile, touches in Update
 * toggle it; elsewhere OnMouseUp does. The mouse hover handlers only refresh the icon and play the
 * click.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MenuMusic : MonoBehaviour {
	public GUITexture menuSound;	
	public Texture2D[] Sound_tex_on;
	public Texture2D[] Sound_tex_off;
	public static bool is_Music_On;
	public AudioClip click;	
	public static bool is_touch_on_btn;

	public virtual void Start () {
		// GetInt returns 0 for a missing key, so this branch runs once per install and defaults
		// music to on.
		if(PlayerPrefs.GetInt("is_first time game install ")==0){
			
			PlayerPrefs.SetInt("is_first time game install ",1);
			PlayerPrefs.SetInt("music",1);
			is_Music_On = true;
		}
		if(PlayerPrefs.GetInt("music")==1){
			is_Music_On=true;
			// Requires a GameObject named MainMusic in the scene; Find returns null otherwise and
			// SendMessage throws.
			GameObject.Find("MainMusic").SendMessage("MainMenuMusicOn");
		}else{
			is_Music_On=false;
			GameObject.Find("MainMusic").SendMessage("MainMenuMusicOff");
		}
		
		if(is_Music_On){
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
					// Only touches that begin inside the button's screen rectangle toggle the
					// setting.
					if(menuSound.HitTest(touch.position)){
						
						if(is_Music_On){	
							is_Music_On=false;
							GameObject.Find("MainMusic").SendMessage("MainMenuMusicOff");
							
							// The flag was just cleared, so this picks the off icon and the click
							// below does not play.
							if(is_Music_On){
								Debug.Log("sound on selector");
								menuSound.texture=this.Sound_tex_on[0];
							}else{
								Debug.Log("sound off selector");
								menuSound.texture=this.Sound_tex_off[0];
							}
							if(is_Music_On) audio.PlayOneShot(click);
							
							PlayerPrefs.SetInt("music",0);
						}else{
							is_Music_On=true;
							if(is_Music_On) menuSound.texture=this.Sound_tex_on[0]; else menuSound.texture=this.Sound_tex_off[0];
							
							PlayerPrefs.SetInt("music",1);
							GameObject.Find("MainMusic").SendMessage("MainMenuMusicOn");
						}
					}
				}
			}
		}
	}

	public virtual void OnMouseEnter () {
		if(is_Music_On){
			Debug.Log("sound on selector");
			menuSound.texture=this.Sound_tex_on[0];
		}else{
			Debug.Log("sound off selector");
			menuSound.texture=this.Sound_tex_off[0];
		}
		if(is_Music_On) audio.PlayOneShot(click);
	}	
	public virtual void OnMouseExit () {
		if(is_Music_On){
			Debug.Log("sound on selector");
			menuSound.texture=this.Sound_tex_on[0];
		}else{
			Debug.Log("sound off selector");
			menuSound.texture=this.Sound_tex_off[0];
		}
	}

	public virtual void OnMouseUp () {
		// Skipped on iPhone and Android so that only the touch path in Update toggles there.
		if(!IsMobile()){
			if(is_Music_On){	
				is_Music_On=false;
				GameObject.Find("MainMusic").SendMessage("MainMenuMusicOff");							
				menuSound.texture=this.Sound_tex_off[0];
				audio.PlayOneShot(click);				
				PlayerPrefs.SetInt("music",0);
			}else{
				is_Music_On=true;
				menuSound.texture=this.Sound_tex_on[0];
				PlayerPrefs.SetInt("music",1);
				GameObject.Find("MainMusic").SendMessage("MainMenuMusicOn");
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

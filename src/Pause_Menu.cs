/*
 * A button that either pauses or resumes the game, chosen per instance by the menu field; Update
 * handles touch, the mouse handlers handle desktop, and both call buttonAction.
 */
using System;
using UnityEngine;

public enum PauseMenu
{
	RESUME,
	PAUSE
}

[System.Serializable]
public	class Pause_Menu : MonoBehaviour {
	
	public PauseMenu menu=PauseMenu.RESUME; //enum for switch-case 
	
	public Texture2D[] car_tex2d;
	public GUITexture car_texture;
	
	
	public GUITexture pause_texture;
	public GUITexture loading;
	
	public AudioClip Sound;
	public GameObject pause_menu;
	public static int car;
	
	public virtual void Update () {
		if(Input.touchCount >0){
			foreach(Touch touch in Input.touches){				
				if(touch.phase==TouchPhase.Began){
					if(car_texture.HitTest(touch.position)){
						car_texture.texture=this.car_tex2d[1];
						audio.PlayOneShot(Sound);
					}
				}
				// The pressed texture is reset on any ended touch, but the action fires only if
				// the touch ends on the button.
				if(touch.phase==TouchPhase.Ended){
					if(car_texture.HitTest(touch.position)) buttonAction(menu);
					car_texture.texture=this.car_tex2d[0];
				}
				
			}
			
		}
		
	}
	
	public virtual void OnMouseEnter () {
		if(!IsMobile()) car_texture.texture=this.car_tex2d[1];
	}
	
	public virtual void OnMouseExit () {	
		if(!IsMobile()) car_texture.texture=this.car_tex2d[0];
	}
	
	public virtual void OnMouseUp () {
		if(!IsMobile()){ 
			buttonAction(menu);
			car_texture.texture=this.car_tex2d[0];
		}
	}
	
	public virtual void buttonAction (PauseMenu menu) {
		switch(menu){
		case PauseMenu.RESUME:
			// Reads the setting kept by MenuSound, so resuming restores game music only when sound
			// is on.
			if(MenuSound.is_Sound_On)
				GameObject.Find("GameMusic").SendMessage("GameMusicOn");
			else
				GameObject.Find("GameMusic").SendMessage("GameMusicOff");
			Time.timeScale=1;
			pause_menu.SetActiveRecursively(false);
			pause_texture.active=true;
			break;
		case PauseMenu.PAUSE:
			GameObject.Find("GameMusic").SendMessage("GameMusicOff");
			pause_menu.SetActiveRecursively(true);
			// A timeScale of zero halts scaled time while Update keeps running, so touch handling
			// in Update still works.
			Time.timeScale=0;
			pause_texture.active=false;
			
			// Writes HZshow and saves at once so the value is written to disk.
			PlayerPrefs.SetString("HZshow", "true");
			PlayerPrefs.Save();
			break;
			
			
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

/*
 * Draws a speed dial in the top-right corner sized from the screen width, with a needle rotated
 * around its centre from the static CarControl2.speed. Awake picks a resolution tier once into n,
 * and OnGUI recomputes position and size from the current screen each frame. All tiers share the
 * same drawing steps; only tier 1 uses a different horizontal offset for the dial.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Speedo2 : MonoBehaviour {
	public Texture2D dialTex;
	public Texture2D needleTex;
	public Vector2 dialPos;
	public Vector2 dialSize;
	public Vector2 centre;
	public float topSpeed;
	public float stopAngle;
	public float topSpeedAngle;
	public static float speed;
	private Matrix4x4 savedMatrix;
	private float speedFraction;
	private float needleAngle;
	public CarControl2 car;
	/// <summary>
	/// Resolution tier from Awake, 1 to 4; it stays 0 below 480x320, which falls to the default
	/// case.
	/// </summary>
	private int n;
	public virtual void Awake () {
		// Both width and height must meet a tier, so 1280x600 fails tier 1 on height and becomes
		// tier 2.
		if (Screen.width>=1200 && Screen.height>=700)  n=1;
		else if (Screen.width>=1024 && Screen.height>=600)  n=2;
		else	if (Screen.width>=800 && Screen.height>=480)  n=3;
		else if (Screen.width>=480 && Screen.height>=320)  n=4;
	}
	
	public virtual void OnGUI () {
		switch(n){
		case 1:
			
			// At 1280x720 this gives a dial at (1017.6, 36) sized 192, so the centre below is
			// (1113.6, 132).
			this.dialPos.x=Screen.width*0.795f;
			this.dialPos.y=Screen.height*0.05f;
			dialSize.x=Screen.width*0.15f;
			// Both sides use the width, keeping the dial square on any aspect ratio.
			dialSize.y=Screen.width*0.15f;
			print("case 1");
			GUI.DrawTexture(new Rect(dialPos.x,dialPos.y,dialSize.x,dialSize.y),this.dialTex);
			
			centre=new Vector2(dialPos.x+dialSize.x/2,dialPos.y+dialSize.y/2);
			// Saved before the rotation and restored after the needle, so the rotation does not
			// affect later GUI drawing.
			savedMatrix=GUI.matrix;
			// Mathf.Lerp clamps this fraction to 0..1, so speeds above topSpeed pin the needle at
			// topSpeedAngle.
			speedFraction=CarControl2.speed/this.topSpeed;
			needleAngle=Mathf.Lerp(this.stopAngle,this.topSpeedAngle,this.speedFraction);
			
			GUIUtility.RotateAroundPivot(needleAngle,centre);
			// The needle is drawn at 35% width and 40% height with its left edge on the pivot and
			// centred vertically, so it rotates about its inner end.
			GUI.DrawTexture(new Rect(centre.x,centre.y-this.needleTex.height*0.4f/2,this.needleTex.width*0.35f,this.needleTex.height*0.4f),this.needleTex);
			GUI.matrix=savedMatrix;
			
			break;
		case 2:
			// Tiers 2 to 4 place the dial at 82% of the width; at 1024x600 that is x 839.68, y 30,
			// size 153.6.
			dialPos.x=Screen.width*0.82f;
			dialPos.y=Screen.height*0.05f;
			dialSize.x=Screen.width*0.15f;
			dialSize.y=Screen.width*0.15f;
			print("case 2");
			GUI.DrawTexture(new Rect(dialPos.x,dialPos.y,dialSize.x,dialSize.y),this.dialTex);
			
			centre=new Vector2(dialPos.x+dialSize.x/2,dialPos.y+dialSize.y/2);
			savedMatrix=GUI.matrix;
			speedFraction=CarControl2.speed/this.topSpeed;
			needleAngle=Mathf.Lerp(this.stopAngle,this.topSpeedAngle,this.speedFraction);
			
			GUIUtility.RotateAroundPivot(needleAngle,centre);
			GUI.DrawTexture(new Rect(centre.x,centre.y-this.needleTex.height*0.4f/2,this.needleTex.width*0.35f,this.needleTex.height*0.4f),this.needleTex);
			GUI.matrix=savedMatrix;
			
			break;
		case 3:
			dialPos.x=Screen.width*0.82f;
			dialPos.y=Screen.height*0.05f;
			dialSize.x=Screen.width*0.15f;
			dialSize.y=Screen.width*0.15f;
			print("case 3");
			GUI.DrawTexture(new Rect(dialPos.x,dialPos.y,dialSize.x,dialSize.y),this.dialTex);
			
			centre=new Vector2(dialPos.x+dialSize.x/2,dialPos.y+dialSize.y/2);
			savedMatrix=GUI.matrix;
			speedFraction=CarControl2.speed/this.topSpeed;
			needleAngle=Mathf.Lerp(this.stopAngle,this.topSpeedAngle,this.speedFraction);
			
			GUIUtility.RotateAroundPivot(needleAngle,centre);
			GUI.DrawTexture(new Rect(centre.x,centre.y-this.needleTex.height*0.4f/2,this.needleTex.width*0.35f,this.needleTex.height*0.4f),this.needleTex);
			GUI.matrix=savedMatrix;
			
			break;
		case 4:
			dialPos.x=Screen.width*0.82f;
			dialPos.y=Screen.height*0.05f;
			dialSize.x=Screen.width*0.15f;
			dialSize.y=Screen.width*0.15f;
			print("case 4");
			GUI.DrawTexture(new Rect(dialPos.x,dialPos.y,dialSize.x,dialSize.y),this.dialTex);
			
			centre=new Vector2(dialPos.x+dialSize.x/2,dialPos.y+dialSize.y/2);
			savedMatrix=GUI.matrix;
			speedFraction=CarControl2.speed/this.topSpeed;
			needleAngle=Mathf.Lerp(this.stopAngle,this.topSpeedAngle,this.speedFraction);
			
			GUIUtility.RotateAroundPivot(needleAngle,centre);
			GUI.DrawTexture(new Rect(centre.x,centre.y-this.needleTex.height*0.4f/2,this.needleTex.width*0.35f,this.needleTex.height*0.4f),this.needleTex);
			GUI.matrix=savedMatrix;
			
			break;
			
		default:			
			print("default case");
			
			dialPos.x=Screen.width*0.82f;
			dialPos.y=Screen.height*0.05f;
			dialSize.x=Screen.width*0.15f;
			dialSize.y=Screen.width*0.15f;
			GUI.DrawTexture(new Rect(dialPos.x,dialPos.y,dialSize.x,dialSize.y),this.dialTex);
			
			centre=new Vector2(dialPos.x+dialSize.x/2,dialPos.y+dialSize.y/2);
			savedMatrix=GUI.matrix;
			speedFraction=CarControl2.speed/this.topSpeed;
			needleAngle=Mathf.Lerp(this.stopAngle,this.topSpeedAngle,this.speedFraction);
			
			GUIUtility.RotateAroundPivot(needleAngle,centre);
			GUI.DrawTexture(new Rect(centre.x,centre.y-this.needleTex.height*0.4f/2,this.needleTex.width*0.35f,this.needleTex.height*0.4f),this.needleTex);
			GUI.matrix=savedMatrix;			
			break;
		}		
	}
}

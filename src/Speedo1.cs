/*
 * Draws a fixed 100x100 speed dial near the bottom centre, scaled by the ratio of screen size to
 * originalWidth and originalHeight, with a needle rotated from the static CarControl2.speed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Speedo1 : MonoBehaviour {
	public Texture2D dialTex;
	public Texture2D needleTex;
	public Vector2 dialPos;
	private Vector2 centre;
	public float topSpeed;
	public float stopAngle;
	public float topSpeedAngle;
	public static float speed;
	private Matrix4x4 savedMatrix;
	private float speedFraction;
	private float needleAngle;
	public CarControl2 car;
	public int originalWidth;
	public int originalHeight;
	public static Vector3 scale;

	public Speedo1 () {
		originalWidth=200;
		originalHeight=100;
	}

	public virtual void Start () {
		originalWidth=Screen.width;
		originalHeight=Screen.height;
	}

	public virtual void Update () {
		// Tracking the current screen size each frame keeps the ratio used in OnGUI at 1.
		originalWidth=Screen.width;
		originalHeight=Screen.height;
	}

	public virtual void OnGUI () {
		// Integer division; with both sizes equal the scale is 1, so on 1280x720 the dial sits at
		// x = 1+640-100 = 541.
		Speedo1.scale.x=Screen.width/this.originalWidth;
		Speedo1.scale.y=Screen.height/this.originalHeight;
		Speedo1.scale.z=1;
		this.savedMatrix=GUI.matrix;
		GUI.matrix=Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity,Speedo1.scale);
		GUI.DrawTexture(new Rect(Speedo1.scale.x+this.originalWidth/2-100,Speedo1.scale.y+this.originalHeight*0.78f,100,100),this.dialTex);
		// The pivot is the dial's centre, 50 in from its left and top.
		this.centre=new Vector2(Speedo1.scale.x+this.originalWidth/2-50,Speedo1.scale.y+this.originalHeight*0.78f+50);
		
		speedFraction=CarControl2.speed/this.topSpeed;
		needleAngle=Mathf.Lerp(this.stopAngle,this.topSpeedAngle,this.speedFraction);
		GUIUtility.RotateAroundPivot(needleAngle,this.centre);
		GUI.DrawTexture(new Rect(this.centre.x,this.centre.y-this.needleTex.height/2,this.needleTex.width*0.3f,this.needleTex.height*0.5f),this.needleTex);
		GUI.matrix=this.savedMatrix;
	}


}

/*
 * Draws a speed dial and needle scaled from an 800x480 layout, with the needle angle interpolated
 * from the static CarControl2.speed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Speedo : MonoBehaviour {
	public Texture2D dialTex;
	public Texture2D needleTex;
	public Vector2 dialPos;
	public float topSpeed;
	public float stopAngle;
	public float topSpeedAngle;
	public float speed;
	private float speedFraction;
	public CarControl2 car;
	private float native_width;
	private float native_height;

	public Speedo () {
		native_width=800;
		native_height=480;
	}

	public virtual void OnGUI () {
		// Float division: a 1600x960 screen gives rx = ry = 2.
		var rx=Screen.width/this.native_width;
		var ry=Screen.height/this.native_height;		
		Debug.Log("native_width :"+native_width+"native_height :"+native_height);
		GUI.matrix=Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity,new Vector3(rx,ry,1));
		var savedMatrix=GUI.matrix;
		GUI.DrawTexture(new Rect(dialPos.x,dialPos.y,this.dialTex.width,this.dialTex.height),this.dialTex);
		var centre=new Vector2(dialPos.x+this.dialTex.width/2,dialPos.y+this.dialTex.height/2);
		
		speedFraction=CarControl2.speed/this.topSpeed;
		// Mathf.Lerp clamps the fraction to 0..1; with stopAngle -120, topSpeedAngle 120 and a
		// speed of half topSpeed, the needle sits at 0.
		var needleAngle=Mathf.Lerp(this.stopAngle,this.topSpeedAngle,this.speedFraction);
		GUIUtility.RotateAroundPivot(needleAngle,centre);
		GUI.DrawTexture(new Rect(centre.x,centre.y-this.needleTex.height/2,this.needleTex.width,this.needleTex.height),this.needleTex);
		// Restores the scaled matrix, undoing only the needle rotation.
		GUI.matrix=savedMatrix;
	}


}

/*
 * Draws a tachometer in a group anchored 260 pixels from the bottom-right corner, with the arrow
 * rotated by thisAngle, which Start fixes at -150.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MotorGUI : MonoBehaviour {
		public Texture2D arrow;
		public Texture2D tachoMeter;
		public GUISkin GUISkin;
		private int gearst;
		private float thisAngle;
		public CarControl2 carScript;
		public Matrix4x4 matrixBackup;

	public virtual void Start () {
		gearst = 0;
		thisAngle = -150;
	}

	public virtual void Update () {
	}

	public virtual void OnGUI () {
		GUI.skin=this.GUISkin;
		GUI.BeginGroup (new Rect(Screen.width-260,Screen.height-260,800,600));		
		GUI.Label(new Rect(16,16,250,250),this.tachoMeter);
		var oldMatrix=GUI.matrix;
		// 141 is 16 plus half of 250, the centre of the dial rect.
		var p=new Vector2(141,141);
		GUIUtility.RotateAroundPivot(thisAngle,p);
		var im=new Rect(16,16,250,250);
		GUI.DrawTexture(im,this.arrow);
		GUI.matrix=oldMatrix;
		GUI.EndGroup ();
	}


}

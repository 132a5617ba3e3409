/*
 * Draws the game-over summary. IMGUI labels show the distance and coin totals held in
 * CarControl2's static counters, and the same values are copied into two GUIText labels. The whole
 * GUI blinks by cycling its alpha.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverSumary : MonoBehaviour
{
    public float originalWidth = 640f;
    public float originalHeight = 400f;
    private Vector3 scale;
    public GUIStyle style;
    public CarControl2 car;
    public float MyGUIAlpha;
    public GUIText ttlcoins;
    public GUIText ttldist;
    public int myVar;

    public virtual void Start()
    {
        style.normal.textColor = Color.white;
        style.fontSize = 25;
    }
    public virtual void Update()
    {
        // These follow the current screen size each frame, so the scale in OnGUI works out to 1;
        // for example, 1280/1280 gives 1.
        originalWidth = Screen.width;
        originalHeight = Screen.height;
        // Alpha rises 0.08 per frame and drops to 0 once it reaches 1, about thirteen frames per
        // blink.
        if (MyGUIAlpha < 1)
            MyGUIAlpha += 0.08f;
        else
            MyGUIAlpha = 0;
    }
    public virtual void OnGUI()
    {
        GUI.color = new Color(1, 1, 1, MyGUIAlpha);
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        // The matrix is saved here and restored at the end so other OnGUI drawing is not scaled.
        var svMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        // Distance is truncated to whole metres.
        myVar = (int)CarControl2.distancecounter;
        GUI.Label(new Rect(Screen.width - 300, 50, 230, 50), "Game Over Sumary", style);
        ttldist.text = myVar.ToString();
        ttlcoins.text = CarControl2.coincounter.ToString();
        GUI.Label(new Rect(Screen.width - 300, 90, 230, 50), string.Empty + myVar + "m", style);
        GUI.Label(new Rect(Screen.width - 300, 130, 230, 50), string.Empty + CarControl2.coincounter, style);
        GUI.Label(new Rect(Screen.width - 300, 180, 230, 50), "Touch to Start", style);
        GUI.matrix = svMat;
    }
}

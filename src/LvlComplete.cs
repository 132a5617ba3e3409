/*
 * When an object tagged playercar enters this trigger, starts the car's LevelComplete coroutine
 * and saves the next level's unlock flag. For example, cur_level 2 writes level_3 = 1.
 */
using System;
using UnityEngine;

[Serializable]
public class LvlComplete : MonoBehaviour
{
    public CarControl2 Complete;
    public GallaryLevel lvl_gallary;
    public GameObject lvlcomplete_guiwindow;
    private int unlocktime;
    public int unlocklevel;
    public GUITexture next_texture;
    private int currentlevel;
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "playercar")
        {
            StartCoroutine(Complete.LevelComplete());
            currentlevel = GallaryLevel.cur_level;
            currentlevel++;
            PlayerPrefs.SetInt("level_" + currentlevel, 1);
        }
    }
}

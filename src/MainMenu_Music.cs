/*
 * Plays or stops this object's AudioSource on the MainMenuMusicOn and MainMenuMusicOff messages
 * sent by the menu galleries.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu_Music : MonoBehaviour
{
    public virtual void MainMenuMusicOn()
    {
        GetComponent<AudioSource>().Play();
    }
    public virtual void MainMenuMusicOff()
    {
        GetComponent<AudioSource>().Stop();
    }
}

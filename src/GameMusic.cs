/*
 * Starts or stops this object's AudioSource on GameMusicOn or GameMusicOff messages.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMusic : MonoBehaviour
{
    public virtual void GameMusicOn()
    {
        GetComponent<AudioSource>().Play();
    }
    public virtual void GameMusicOff()
    {
        GetComponent<AudioSource>().Stop();
    }
}

/*
 * Mutes or unmutes the attached AudioSource by volume, without stopping playback.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SoundOnOff : MonoBehaviour {

	public virtual void SoundOn () {
		audio.volume=1;
	}
	public virtual void SoundOff () {
		audio.volume=0;
	}


}

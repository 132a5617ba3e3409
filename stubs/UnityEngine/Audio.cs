// Stand-in for the Unity engine's audio (not Unity, no sound device): sources keep their state and
// record the one-shots played, for the start to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public readonly List<string> oneShots = new List<string>();

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { oneShots.Add(clip?.name); }
	}
}

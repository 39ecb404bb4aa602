// Part of the Unity engine stand-in: audio, silent but keeping the state the code reads back.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip() { }
		// Host: a silent clip of the given length in seconds.
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// isPlaying: from Play() until Stop()/Pause(), or, when not looping, until the clip's length has passed.
	public class AudioSource : Behaviour
	{
		AudioClip current;
		float vol = 1f, started;
		bool playing;

		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float pitch = 1f;

		public AudioClip clip
		{
			get { return current; }
			set { if (value != current) playing = false; current = value; }
		}
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }

		public bool isPlaying
		{
			get
			{
				if (!playing || loop) return playing;
				float duration = pitch != 0f ? current.length / Math.Abs(pitch) : float.PositiveInfinity;
				return playing = Time.realtimeSinceStartup - started < duration;
			}
		}

		public void Play()
		{
			if (current == null) return;
			playing = true;
			started = Time.realtimeSinceStartup;
		}
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}

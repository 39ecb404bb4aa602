// Part of the Unity engine stand-in: legacy Animation, inert but keeping clips, states and what is playing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;

		public AnimationClip() { }
		// Host: a clip of the given length in seconds.
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	[Serializable]
	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		/// <summary>
		/// Nothing here advances time while a clip plays, so time and normalizedTime stay 0; in
		/// Unity the playing state's time grows each frame.
		/// </summary>
		public float time;
		public float weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;

		public AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; wrapMode = clip.wrapMode; }

		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
	}

	// Time runs on the simulated clock: a Once clip stops after length/speed seconds and the next queued one starts.
	public class Animation : Behaviour
	{
		// A list of [Serializable] states, so that Instantiate copies the clips.
		List<AnimationState> states = new List<AnimationState>();
		readonly Queue<string> queued = new Queue<string>();
		string playing;
		float started;

		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(clip, newName));
			if (this.clip == null) this.clip = clip;
		}
		// Host: registers a clip by name and length.
		public void AddClip(string name, float length) { AddClip(new AnimationClip(name, length), name); }

		public bool isPlaying { get { return Current != null; } }
		public bool IsPlaying(string name) { return name != null && Current == name; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			queued.Clear();
			Begin(s);
			return true;
		}
		/// <summary>
		/// CrossFade here switches at once and ignores fadeLength, unlike Unity, which fades the
		/// clip weights in and out over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return PlayQueued(name); }
		public AnimationState PlayQueued(string name)
		{
			AnimationState s = this[name];
			if (s == null) return null;
			if (Current == null) Begin(s); else queued.Enqueue(name);
			return s;
		}
		public void Blend(string name) { Blend(name, 1f, 0.3f); }
		public void Blend(string name, float targetWeight) { Blend(name, targetWeight, 0.3f); }
		/// <summary>
		/// The weight is set at once here and fadeLength is ignored; Unity moves the weight toward
		/// targetWeight over fadeLength seconds.
		/// </summary>
		public void Blend(string name, float targetWeight, float fadeLength)
		{
			AnimationState s = this[name];
			if (s == null) return;
			s.enabled = true;
			s.weight = targetWeight;
		}
		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
			queued.Clear();
			playing = null;
		}
		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) { s.enabled = false; s.time = 0f; }
			if (playing == name) playing = null;
		}

		void Begin(AnimationState s)
		{
			foreach (AnimationState o in states) o.enabled = false;
			s.enabled = true;
			s.weight = 1f;
			s.time = 0f;
			playing = s.name;
			started = Time.time;
		}

		string Current
		{
			get
			{
				while (playing != null)
				{
					AnimationState s = this[playing];
					WrapMode m = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
					float duration = s.speed != 0f ? s.length / Math.Abs(s.speed) : float.PositiveInfinity;
					if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever || Time.time - started < duration) break;
					s.enabled = false;
					playing = null;
					if (queued.Count > 0)
					{
						AnimationState next = this[queued.Dequeue()];
						float at = started + duration;
						Begin(next);
						started = at;
					}
				}
				return playing;
			}
		}
	}
}

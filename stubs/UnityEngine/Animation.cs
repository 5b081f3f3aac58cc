// Stand-in for the Unity engine (UnityEngine 4.x API): Animation, its states, clips and events (time only, no sampling).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName, stringParameter;
		public Object objectReferenceParameter;
		public float floatParameter;
		public int intParameter;
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> evts = new List<AnimationEvent>();
		float len = -1;

		public WrapMode wrapMode;
		public float frameRate = 60f;
		public AnimationEvent[] events => evts.ToArray();

		// Settable here; by default the time of the last event.
		public float length { get => len >= 0 ? len : evts.Count > 0 ? evts[evts.Count - 1].time : 0f; set => len = value; }

		public void AddEvent(AnimationEvent evt)
		{
			int i = evts.FindIndex(e => e.time > evt.time);
			evts.Insert(i < 0 ? evts.Count : i, evt);
		}
	}

	public sealed class AnimationState
	{
		internal Animation anim;
		internal bool fromInclusive;
		internal int version;
		float t;
		bool on;
		WrapMode wrap;

		public string name;
		public AnimationClip clip { get; internal set; }
		public float speed = 1f;
		public float weight;
		public int layer;
		public AnimationBlendMode blendMode;
		public float length => clip != null ? clip.length : 0f;
		public float normalizedTime { get => length > 0 ? t / length : 0f; set => time = value * length; }

		// Fires no events; the new time counts as passed.
		public float time
		{
			get => t;
			set
			{
				t = value;
				fromInclusive = false;
				version++;
			}
		}

		// Events at the time where it starts still fire.
		public bool enabled
		{
			get => on;
			set
			{
				fromInclusive |= value && !on;
				on = value;
				version++;
			}
		}

		// Its own, else the clip's, else the Animation's.
		public WrapMode wrapMode
		{
			get => wrap != 0 ? wrap : clip != null && clip.wrapMode != 0 ? clip.wrapMode : anim.wrapMode;
			set => wrap = value;
		}

		internal void Stop()
		{
			on = false;
			time = 0;
		}

		internal AnimationState Copy(Animation owner)
		{
			var s = (AnimationState)MemberwiseClone();
			s.anim = owner;
			return s;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public AnimationState this[string name] => states.Find(s => s.name == name);
		public int GetClipCount() => states.Count;
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
		public bool isPlaying => states.Exists(s => s.enabled);
		public bool IsPlaying(string name) => this[name]?.enabled == true;
		public void RemoveClip(string clipName) => states.RemoveAll(s => s.name == clipName);
		/// <summary>
		/// Switches at once: the fade length is ignored, whereas Unity blends the weights over it,
		/// 0.3 seconds when none is given.
		/// </summary>
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public void Stop(string name) => this[name]?.Stop();
		/// <summary>
		/// Does nothing here; in Unity it applies the states' current times to the animated
		/// properties.
		/// </summary>
		public void Sample() { }

		public void AddClip(AnimationClip clip, string newName)
		{
			var s = this[newName];
			if (s == null)
				states.Add(s = new AnimationState { anim = this, name = newName });
			s.clip = clip;
		}

		public bool Play()
		{
			if (clip == null)
				return false;
			var s = states.Find(x => x.clip == clip);
			if (s == null)
				AddClip(clip, clip.name);
			return Play(s != null ? s.name : clip.name);
		}

		// Stops the same layer's other states; a playing state keeps its time.
		public bool Play(string animation)
		{
			var s = this[animation];
			if (s == null)
				return false;
			foreach (var o in states)
				if (o != s && o.layer == s.layer)
					o.Stop();
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		public void Stop()
		{
			foreach (var s in states)
				s.Stop();
		}

		internal override void Message(string name)
		{
			if (name == "Start" && playAutomatically && clip != null)
				Play();
		}

		internal override void Cloned() => states = states.ConvertAll(s => s.Copy(this));

		internal override void Advance(float dt)
		{
			foreach (var s in states.ToArray())
				if (s.enabled && states.Contains(s))
					Step(s, dt);
		}

		void Step(AnimationState s, float dt)
		{
			float len = s.length, from = s.time, to = from + s.speed * dt;
			var mode = s.wrapMode;
			// PingPong is stepped like Loop, so the time wraps to the start, whereas Unity plays
			// it back towards the start.
			bool loop = (mode == WrapMode.Loop || mode == WrapMode.PingPong) && len > 0, incl = s.fromInclusive;
			var fire = new List<AnimationEvent>();
			if (s.speed < 0)
			{
				// Backwards: no events.
				if (to > 0 || loop)
					s.time = loop ? Mathf.Repeat(to, len) : to;
				else if (mode == WrapMode.ClampForever)
					s.time = 0;
				else
					s.Stop();
			}
			else if (loop)
			{
				for (; to >= len; to -= len, from = 0, incl = true)
					Collect(s, from, len, incl, fire);
				Collect(s, from, to, incl, fire);
				s.time = to;
			}
			else if (to >= len)
			{
				Collect(s, from, len, incl, fire);
				if (mode == WrapMode.ClampForever)
					s.time = len;
				else
					s.Stop();
			}
			else
			{
				Collect(s, from, to, incl, fire);
				s.time = to;
			}
			// A handler that moves or stops the state cancels the rest.
			int v = s.version;
			foreach (var e in fire)
				if (s.version == v && !destroyed)
					go.SendMessage(e.functionName, e.objectReferenceParameter);
		}

		static void Collect(AnimationState s, float from, float to, bool inclusive, List<AnimationEvent> fire)
		{
			if (s.clip != null)
				fire.AddRange(s.clip.evts.FindAll(e => (inclusive ? e.time >= from : e.time > from) && e.time <= to));
		}
	}
}

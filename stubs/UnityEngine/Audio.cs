// Stand-in for the Unity engine (UnityEngine 4.x API): audio (play time only, no sound).
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public sealed class AudioClip : Object
	{
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		public float dopplerLevel = 1f;
		public float time;
		public bool isPlaying { get; private set; }
		public void Pause() => isPlaying = false;
		/// <summary>
		/// Does nothing and leaves isPlaying as it was, unlike Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }

		public void Play()
		{
			if (isPlaying)
				time = 0;
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		internal override void Message(string name)
		{
			if (name == "OnEnable" && playOnAwake && clip != null)
				Play();
		}

		internal override void Advance(float dt)
		{
			if (!isPlaying || clip == null)
				return;
			time += dt * pitch;
			if (time < clip.length)
				return;
			if (loop && clip.length > 0)
				time = Mathf.Repeat(time, clip.length);
			else
				Stop();
		}
	}

	public class AudioListener : Behaviour { }
}

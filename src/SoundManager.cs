using System.Collections.Generic;
using UnityEngine;

public class SoundManager
{
	private static List<AudioSource> sounds = new List<AudioSource>();

	// Plays the clip from an AudioSource on the object, at the FX volume.
	public static AudioSource PlaySoundInObject(ESoundType type, GameObject obj, AudioClip clip, float volume, float pitch, float minDistance, float maxDistance, bool loop)
	{
		AudioSource source = obj.GetComponent<AudioSource>();
		if (source == null)
			source = obj.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume * Singleton<LoadSaveDataManager>.Instance.LoadFXVolume();
		source.pitch = pitch;
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
		source.loop = loop;
		source.Play();
		if (!sounds.Contains(source))
			sounds.Add(source);
		return source;
	}

	// A sound is known by its clip's name and by the name of any AudioSource holding that clip
	// (a dialog sentence's attached sound).
	public static void StopSound(string name)
	{
		List<AudioClip> clips = new List<AudioClip>();
		foreach (AudioSource holder in Object.FindObjectsOfType(typeof(AudioSource)))
			if (holder.name == name)
				clips.Add(holder.clip);
		sounds.RemoveAll(delegate(AudioSource s) { return s == null; });
		foreach (AudioSource source in sounds)
		{
			if (source.clip != null && (source.clip.name == name || clips.Contains(source.clip)))
				source.Stop();
		}
	}
}

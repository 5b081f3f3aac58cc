using UnityEngine;

public class FacialManager
{
	public void PreloadFacialData(string meshName)
	{
	}

	public void PreloadVisemeData(string meshName)
	{
	}

	public void PreloadPhonemeData(string clipName)
	{
	}

	public string[] GetMoodClips(string meshName)
	{
		return new string[0];
	}

	public string GetMoodClip(string meshName, string mood)
	{
		return null;
	}

	public string GetBlinkClip(string meshName)
	{
		return null;
	}

	public string[] GetVisemeClips(string meshName)
	{
		return new string[0];
	}

	public Viseme GetViseme(string clipName, float time, string meshName)
	{
		return null;
	}
}

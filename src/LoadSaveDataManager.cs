/*
 * Writes a profile's scene and checkpoint under keys built from its number, and reads options with
 * defaults for keys never written.
 */
using UnityEngine;

/// <summary>
/// Save data and options, kept in PlayerPrefs.
/// </summary>
public class LoadSaveDataManager
{
	// -1 stands for the profile in use.
	public void SaveProfileCheckpointInformation(int profile)
	{
		// With no stored current profile, -1 falls back to profile 0.
		if (profile == -1)
			profile = PlayerPrefs.GetInt("CurrentProfile", 0);
		PlayerPrefs.SetString("Profile" + profile + "_Scene", Global.LoadedScene);
		PlayerPrefs.SetString("Profile" + profile + "_Checkpoint", Global.Instance.gameManager.currentCheckpointTrigger);
		PlayerPrefs.Save();
	}

	public float LoadFXVolume()
	{
		return PlayerPrefs.GetFloat("FXVolume", 1.0f);
	}

	public bool LoadSubtitles()
	{
		return PlayerPrefs.GetInt("Subtitles", 1) == 1;
	}

	public int GetChapterProgress(int episode, int chapter)
	{
		// Keys read like "Episode2_Chapter3_Progress"; an unplayed chapter gives 0.
		return PlayerPrefs.GetInt("Episode" + episode + "_Chapter" + chapter + "_Progress", 0);
	}
}

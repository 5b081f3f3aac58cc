using System.Collections.Generic;
using UnityEngine;

public class CutsceneGroup : ScriptableObject
{
	public Cutscene Owner { get; set; }
	public GameObject Target { get; set; }
	public CutsceneAnimAction playingAnim;
	private List<CutsceneTrack> tracks = new List<CutsceneTrack>();

	public CutsceneTrack AddTrack(CutsceneTrackType type)
	{
		CutsceneTrack track = new CutsceneTrack(type);
		tracks.Add(track);
		return track;
	}

	public CutsceneTrack GetTrack(int index)
	{
		return tracks[index];
	}

	public int GetTrackCount()
	{
		return tracks.Count;
	}

	public void Dispose()
	{
		tracks.Clear();
	}

	public static bool IsCameraGroup(CutsceneGroup g)
	{
		return false;
	}

	public static bool IsTextGroup(CutsceneGroup g)
	{
		return false;
	}

	public static bool IsQTEGroup(CutsceneGroup g)
	{
		return false;
	}

	public static bool IsCharGroup(CutsceneGroup g)
	{
		return false;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A timeline group of a cutscene: its tracks, and for a character group the character they drive.
/// The type of the first track tells a camera, subtitle or QTE group.
/// </summary>
public class CutsceneGroup : ScriptableObject
{
	public GameObject target;		// the character of a character group
	public CutsceneAnimAction playingAnim;	// the animation action now playing on it
	private List<CutsceneTrack> tracks = new List<CutsceneTrack>();

	public Cutscene Owner { get; set; }

	public GameObject Target
	{
		get { return target; }
	}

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

	// Releases the tracks and their actions.
	public void Dispose()
	{
		foreach (CutsceneTrack track in tracks)
		{
			foreach (CutsceneAction action in track.actions)
				DestroyImmediate(action);
		}
		tracks.Clear();
	}

	public static bool IsCameraGroup(CutsceneGroup g)
	{
		return IsOfType(g, CutsceneTrackType.Camera);
	}

	public static bool IsTextGroup(CutsceneGroup g)
	{
		return IsOfType(g, CutsceneTrackType.Text);
	}

	public static bool IsQTEGroup(CutsceneGroup g)
	{
		return IsOfType(g, CutsceneTrackType.QTE);
	}

	public static bool IsCharGroup(CutsceneGroup g)
	{
		return g.target != null;
	}

	private static bool IsOfType(CutsceneGroup g, CutsceneTrackType type)
	{
		return g.tracks.Count > 0 && g.tracks[0].type == type;
	}
}

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A track of a cutscene group: actions of one kind on the timeline (each action's group is the
/// group holding the track).
/// </summary>
public class CutsceneTrack
{
	public CutsceneTrackType type;
	public List<CutsceneAction> actions = new List<CutsceneAction>();

	public CutsceneTrack(CutsceneTrackType type)
	{
		this.type = type;
	}

	// The actions whose time overlaps [start, end], by start time; one still running at start
	// counts.
	public CutsceneAction[] GetActionsInInterval(float start, float end)
	{
		return actions.Where(a => a != null && a.StartSecond <= end && a.EndSecond >= start).OrderBy(a => a.StartSecond).ToArray();
	}
}

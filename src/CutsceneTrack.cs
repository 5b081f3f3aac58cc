using System.Collections.Generic;

public class CutsceneTrack
{
	public CutsceneTrackType type;
	public List<CutsceneAction> actions = new List<CutsceneAction>();

	public CutsceneTrack(CutsceneTrackType type)
	{
		this.type = type;
	}

	public CutsceneAction[] GetActionsInInterval(float start, float end)
	{
		return actions.ToArray();
	}
}

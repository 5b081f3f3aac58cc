using UnityEngine;

/// <summary>
/// A subtitle line and its speaker (a ConversationsColors name, or empty for none). While it plays
/// it is the cutscene's current subtitle, which Cutscene.OnGUI shows.
/// </summary>
public class CutsceneSubtitleAction : CutsceneAction
{
	public string text;
	public string entityName = string.Empty;

	public override CutsceneActionType Type
	{
		get { return CutsceneActionType.ConversationText; }
	}

	public string GetText()
	{
		return text;
	}

	public string GetEntityName()
	{
		return entityName;
	}

	public override void Play()
	{
		group.Owner.currentSubtitleAction = this;
	}

	// A later line may already have taken its place.
	public override void Stop()
	{
		if (group.Owner.currentSubtitleAction == this)
			group.Owner.currentSubtitleAction = null;
	}

	public override void Apply(float time)
	{
		if (IsRunningAt(time))
			Play();
		else
			Stop();
	}
}

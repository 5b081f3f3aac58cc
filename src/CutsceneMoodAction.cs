using UnityEngine;

/// <summary>
/// Gives the group's character a mood (a FacialSystem mood name) for the action's time; the face
/// goes back to no mood when it stops.
/// </summary>
public class CutsceneMoodAction : CutsceneAction
{
	public string mood = string.Empty;

	public override CutsceneActionType Type
	{
		get { return CutsceneActionType.MoodChange; }
	}

	public override void Play()
	{
		group.Target.GetComponent<FacialSystem>().Mood = mood;
	}

	public override void Stop()
	{
		group.Target.GetComponent<FacialSystem>().Mood = string.Empty;
	}

	public override void Apply(float time)
	{
		if (IsRunningAt(time))
			Play();
		else
			Stop();
	}
}

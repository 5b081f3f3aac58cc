using UnityEngine;

/// <summary>
/// One action on a track of a cutscene group. The Cutscene's master clip calls PlayAction at
/// StartSecond; an action with a duration is stopped when its time is up. A plain action only
/// marks a span (as on the QTE track).
/// </summary>
public class CutsceneAction : ScriptableObject
{
	public CutsceneGroup group;		// the group whose track holds the action
	public float startSecond;
	public float durationSeconds;
	public bool dontStop = false;

	public virtual CutsceneActionType Type
	{
		get { return CutsceneActionType.Event; }
	}

	public float StartSecond
	{
		get { return startSecond; }
	}

	public float DurationSeconds
	{
		get { return durationSeconds; }
	}

	public float EndSecond
	{
		get { return startSecond + durationSeconds; }
	}

	public virtual void Play()
	{
	}

	public virtual void Stop()
	{
	}

	public virtual void Pause()
	{
	}

	public virtual void Resume()
	{
	}

	// Puts the action's state at a time of the master clip at once.
	public virtual void Apply(float time)
	{
	}

	public virtual void SetSpeed(float speed)
	{
	}

	// QTE slow motion: the master clip runs at the given factor (1 when it stops).
	public virtual void StartQTE(float slowMotion)
	{
		group.Owner.animation["master"].speed = slowMotion;
	}

	public virtual void StopQTE(float slowMotion)
	{
		group.Owner.animation["master"].speed = slowMotion;
	}

	// True while the time lies in the action's span.
	protected bool IsRunningAt(float time)
	{
		return time >= startSecond && time < EndSecond;
	}
}

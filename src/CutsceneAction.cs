using UnityEngine;

public class CutsceneAction : ScriptableObject
{
	public CutsceneGroup group;
	public float startSecond;
	public float durationSeconds;
	public bool dontStop = false;

	public virtual CutsceneActionType Type
	{
		get { return CutsceneActionType.Text; }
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

	public virtual void Apply(float time)
	{
	}

	public virtual void SetSpeed(float speed)
	{
	}

	public virtual void StartQTE(float slowMotion)
	{
	}

	public virtual void StopQTE(float slowMotion)
	{
	}
}

using UnityEngine;

/// <summary>
/// A clip played on the group's character: on its Entity's model when it has one, else on the
/// character itself.
/// </summary>
public class CutsceneAnimAction : CutsceneAction
{
	public AnimationClip clip;
	public bool maintainAnimation = false;	// the pose is kept when the cutscene seeks

	public bool IsMaintainAnimation
	{
		get { return maintainAnimation; }
	}

	public override CutsceneActionType Type
	{
		get { return CutsceneActionType.Animation; }
	}

	// The character's Animation, holding the clip.
	private Animation Anim
	{
		get
		{
			Entity entity = group.Target.GetComponent<Entity>();
			Animation anim = entity != null ? entity.ModelAnimation : group.Target.animation;
			if (anim[clip.name] == null)
				anim.AddClip(clip, clip.name);
			return anim;
		}
	}

	public override void Play()
	{
		PlayAt(0, 1.0f);
	}

	public override void Stop()
	{
		Anim.Stop(clip.name);
		if (group.playingAnim == this)
			group.playingAnim = null;
	}

	public override void Pause()
	{
		Anim[clip.name].speed = 0;
	}

	// Back at the master clip's own speed, as Cutscene resumes it.
	public override void Resume()
	{
		Anim[clip.name].speed = 1.0f;
	}

	// The pose at the master clip's time; the clip runs on from there.
	public override void Apply(float time)
	{
		PlayAt(Mathf.Clamp(time - startSecond, 0, clip.length), 1.0f);
		Anim.Sample();
	}

	public override void SetSpeed(float speed)
	{
		Anim[clip.name].speed = speed;
	}

	public override void StartQTE(float slowMotion)
	{
		base.StartQTE(slowMotion);
		SetSpeed(slowMotion);
	}

	public override void StopQTE(float slowMotion)
	{
		base.StopQTE(slowMotion);
		SetSpeed(slowMotion);
	}

	private void PlayAt(float time, float stateSpeed)
	{
		Animation anim = Anim;
		anim[clip.name].time = time;
		anim[clip.name].speed = stateSpeed;
		anim.Play(clip.name);
		group.playingAnim = this;
	}
}

using UnityEngine;

public class Entity : MonoBehaviour
{
	// The child model: its Animation holds the body and facial clips, and its name keys the facial data.
	public GameObject modelObject;
	public AnimationClip defaultAnimation;
	public bool useDefaultAnimation = true;

	// A cutscene seek resets the character to this idle clip, so there must be one.
	public bool UseDefaultAnimation()
	{
		return useDefaultAnimation && defaultAnimation != null;
	}

	public void PlayIdle()
	{
		PlayIdle(true);
	}

	// The Animation of the model, or the entity's own when it has no model.
	public Animation ModelAnimation
	{
		get { return modelObject != null ? modelObject.animation : animation; }
	}

	// The model goes back to its idle clip, cross-faded or at once.
	public void PlayIdle(bool crossFade)
	{
		Animation anim = ModelAnimation;
		if (anim == null || defaultAnimation == null)
			return;
		if (anim[defaultAnimation.name] == null)
			anim.AddClip(defaultAnimation, defaultAnimation.name);
		if (crossFade)
			anim.CrossFade(defaultAnimation.name, Global.crossFadeTime);
		else
			anim.Play(defaultAnimation.name);
	}
}

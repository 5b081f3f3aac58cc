/*
 * A ScriptableObject asset that holds a list of animation clips.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationsSetHolder : ScriptableObject
{
	public List<AnimationClip> content = new List<AnimationClip>();
}

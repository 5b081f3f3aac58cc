using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What is recorded of one GameObject: its transform, its animation states, its active flag, and
/// for the gameplay camera its being the main camera.
/// </summary>
public class StateTarget
{
	private class AnimState
	{
		public string name;
		public bool enabled;
		public float time, speed, weight;
	}

	private GameObject target;
	private bool transform, animation, special, mainCamera;

	private Vector3 position, eulerAngles;
	private List<AnimState> animStates = new List<AnimState>();
	private bool active, cameraEnabled;
	private string tag;

	public StateTarget(GameObject target)
	{
		this.target = target;
	}

	public bool IsCamera
	{
		get { return target.GetComponent<Camera>() != null; }
	}

	public StateTarget AddTransform()
	{
		transform = true;
		return this;
	}

	public StateTarget AddAnimation()
	{
		animation = true;
		return this;
	}

	public StateTarget AddSpecialStates()
	{
		special = true;
		return this;
	}

	public StateTarget AddMainCamera()
	{
		mainCamera = true;
		return this;
	}

	// The character's Animation: on its Entity's model when it has one.
	private Animation Anim
	{
		get
		{
			Entity entity = target.GetComponent<Entity>();
			return entity != null ? entity.ModelAnimation : target.animation;
		}
	}

	// Everything is taken; what was added says what Restore puts back.
	public void Save()
	{
		position = target.transform.position;
		eulerAngles = target.transform.eulerAngles;
		active = target.activeSelf;
		animStates.Clear();
		if (Anim != null)
		{
			foreach (AnimationState s in Anim)
			{
				AnimState a = new AnimState();
				a.name = s.name;
				a.enabled = s.enabled;
				a.time = s.time;
				a.speed = s.speed;
				a.weight = s.weight;
				animStates.Add(a);
			}
		}
		if (target.camera != null)
			cameraEnabled = target.camera.enabled;
		tag = target.tag;
	}

	public void Restore()
	{
		if (transform)
		{
			target.transform.position = position;
			target.transform.eulerAngles = eulerAngles;
		}
		if (special)
			target.SetActive(active);
		if (animation && Anim != null)
		{
			// States added during the cutscene are stopped.
			foreach (AnimationState s in Anim)
				s.enabled = false;
			foreach (AnimState a in animStates)
			{
				AnimationState s = Anim[a.name];
				s.enabled = a.enabled;
				s.time = a.time;
				s.speed = a.speed;
				s.weight = a.weight;
			}
		}
		if (mainCamera)
		{
			target.camera.enabled = cameraEnabled;
			target.tag = tag;
		}
	}
}

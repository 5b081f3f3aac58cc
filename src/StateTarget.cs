using UnityEngine;

public class StateTarget
{
	public StateTarget AddTransform()
	{
		return this;
	}

	public StateTarget AddAnimation()
	{
		return this;
	}

	public StateTarget AddSpecialStates()
	{
		return this;
	}

	public StateTarget AddMainCamera()
	{
		return this;
	}
}

using System.Collections.Generic;
using UnityEngine;

public class StateContainer
{
	public StateTarget AddTarget(GameObject target)
	{
		return new StateTarget();
	}

	public void SaveState()
	{
	}

	public void RestoreState(bool skipped)
	{
	}
}

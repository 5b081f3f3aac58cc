using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A snapshot of the objects a cutscene moves, so they can be put back. Each GameObject has one
/// record; AddTarget on it again adds to that record.
/// </summary>
public class StateContainer
{
	private Dictionary<GameObject, StateTarget> targets = new Dictionary<GameObject, StateTarget>();
	private bool saved = false;

	public StateTarget AddTarget(GameObject target)
	{
		StateTarget state;
		if (!targets.TryGetValue(target, out state))
		{
			state = new StateTarget(target);
			targets.Add(target, state);
			// Added after the snapshot (the cameras of the first shot): taken as it is now.
			if (saved)
				state.Save();
		}
		return state;
	}

	public void SaveState()
	{
		saved = true;
		foreach (StateTarget state in targets.Values)
			state.Save();
	}

	// After a skip the characters keep the end the skip gave them; only the cameras go back.
	public void RestoreState(bool skipped)
	{
		foreach (StateTarget state in targets.Values)
		{
			if (!skipped || state.IsCamera)
				state.Restore();
		}
	}
}

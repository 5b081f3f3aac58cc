/*
 * A subclass sets category in its constructor and fills sceneStatusError from Check. ExecuteCheck
 * returns that same list, so a second call on one instance appends to the earlier results.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SceneCheck
{
	public string category = string.Empty;
	public List<StatusError> sceneStatusError = new List<StatusError>();
	
	public abstract void Check();
	
	public List<StatusError> ExecuteCheck()
	{
		Check();
		return sceneStatusError;
	}
	
	protected void AddError(ErrorLevel errorLevel, GameObject obj, string errorMsg, string solutionMsg)
	{
		StatusError newStatus = new StatusError();
		newStatus.category = category;
		newStatus.errorLevel = errorLevel;
		newStatus.obj = obj;
		newStatus.errormsg = errorMsg;
		newStatus.solutionmsg = solutionMsg;
		sceneStatusError.Add(newStatus);
	}
}

/*
 * GetErrorMsg joins level name, category and message, so level Warning, category HUD and message m
 * give "Warning HUD: m".
 */
using System;
using UnityEngine;

public class StatusError 
{
	public ErrorLevel errorLevel;
	public string category = string.Empty;
	public GameObject obj;
	public string errormsg = string.Empty;
	public string solutionmsg = string.Empty;
	public string location = string.Empty;

	public string GetErrorMsg ()
	{	
		return Enum.GetName(typeof(ErrorLevel), errorLevel) + " " + category + ": " + errormsg;
	}
}

/*
 * Adds one warning with no attached object when GameObject.Find sees no active object named HUD,
 * so an inactive HUD also warns.
 */
using UnityEngine;

public class HUDCheck : SceneCheck
{
	public HUDCheck()
	{
		category = "HUD";
	}
	
	public override void Check()
	{
		GameObject HUD = GameObject.Find("HUD");
		
		if(HUD == null)
		{
			StatusError error = new StatusError();
			error.category = category;
			error.errorLevel = ErrorLevel.Warning;
			error.obj = null;
			error.errormsg = "No se encuentra el prototipo de HUD. Ningun elemento de esta categoria sera visible.";
			error.solutionmsg = "Arrastre el prototipo Resources/HUD/HUD a la escena";
			sceneStatusError.Add(error);
		} 
	}
}

/*
 * Adds the same warning about a missing interaction distance, with no attached object, every time
 * it runs, without inspecting anything in the scene first.
 */
using UnityEngine;

public class InteractuableCheck : SceneCheck
{
	public InteractuableCheck()
	{
		category = "INT";
	}
	
	public override void Check()
	{
		StatusError error = new StatusError();
		error.category = category;
		error.errorLevel = ErrorLevel.Warning;
		error.obj = null;
		error.errormsg = "No se ha determinado la distancia minima de interaccion, por lo que la entidad sera interactuable desde cualquier punto de la escena.";
		error.solutionmsg = "Introduce una distancia en el campo correspondiente (Talk Distance o Pick Distance).";
		sceneStatusError.Add(error);
	}
}

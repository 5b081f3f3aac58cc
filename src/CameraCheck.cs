/*
 * Adds one error against the object of Camera.main each time it runs, so a camera tagged
 * MainCamera must exist when the check runs.
 */
using UnityEngine;

public class CameraCheck : SceneCheck
{
	public CameraCheck()
	{
		category = "CAM";
	}
	
	public override void  Check()
	{
		AddError(ErrorLevel.Error, Camera.main.gameObject, "Solo se puede mantener activa una camara en cada momento.", "Desactiva todas las camaras menos la que deberia estar activa usando el check correspondiente.");
	}
}

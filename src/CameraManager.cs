using UnityEngine;

public class CameraManager
{
	public CameraTrigger LastTrigger;
	public bool HelpingDirectionActive;

	// The camera in use: gameplay's main camera.
	public Camera GetCurrentCamera()
	{
		return Camera.main;
	}
}

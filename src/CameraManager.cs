using UnityEngine;

public class CameraManager
{
	public Camera currentCamera;
	public CameraTrigger LastTrigger;
	public bool HelpingDirectionActive;

	// The camera in use; Camera.main when none was set.
	public Camera GetCurrentCamera()
	{
		return currentCamera != null ? currentCamera : Camera.main;
	}
}

using UnityEngine;

/// <summary>
/// A camera shot: while it plays, its camera is the enabled one among the cutscene's cameras.
/// </summary>
public class CutsceneCameraAction : CutsceneAction
{
	public Camera targetCamera;

	public Camera TargetCamera
	{
		get { return targetCamera; }
	}

	public override CutsceneActionType Type
	{
		get { return CutsceneActionType.CameraAnim; }
	}

	public override void Play()
	{
		foreach (GameObject other in group.Owner.GetCameras())
		{
			if (other != targetCamera.gameObject)
				other.GetComponent<Camera>().enabled = false;
		}
		targetCamera.gameObject.SetActive(true);
		targetCamera.enabled = true;
	}

	// The shot is over: its camera goes off.
	public override void Stop()
	{
		targetCamera.enabled = false;
	}

	public override void Apply(float time)
	{
		if (IsRunningAt(time))
			Play();
		else
			Stop();
	}
}

using UnityEngine;

public class CutsceneCameraAction : CutsceneAction
{
	public Camera TargetCamera { get; set; }
}

using UnityEngine;

public class CutsceneAnimAction : CutsceneAction
{
	public bool IsMaintainAnimation { get; set; }
}

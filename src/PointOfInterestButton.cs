using UnityEngine;

/// <summary>
/// The one HUD button shared by every point of interest; it keeps what the last trigger set.
/// </summary>
public class PointOfInterestButton : MonoBehaviour
{
	public PointOfInterestTrigger trigger;
	public Vector3 pointOfInterest;
	// Null when the trigger gave no camera point.
	public Vector3? cameraPosition;
	public int dialogID;
	public int minFOV;
	public float waitTime;

	public void SetPointOfInterest(PointOfInterestTrigger trigger, Vector3 poi, Vector3 cameraPos, int dialogID, int minFOV, float waitTime)
	{
		SetPointOfInterest(trigger, poi, dialogID, minFOV, waitTime);
		cameraPosition = cameraPos;
	}

	public void SetPointOfInterest(PointOfInterestTrigger trigger, Vector3 poi, int dialogID, int minFOV, float waitTime)
	{
		this.trigger = trigger;
		pointOfInterest = poi;
		cameraPosition = null;
		this.dialogID = dialogID;
		this.minFOV = minFOV;
		this.waitTime = waitTime;
	}
}

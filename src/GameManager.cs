/*
 * A scene component that owns the HUD and camera managers, the language code and the cinematic
 * flag.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public string Localization = "en_US";
	public string currentCheckpointTrigger;

	private HUDManager hudManager = new HUDManager();
	private CameraManager cameraManager = new CameraManager();

	public HUDManager HUDManager
	{
		get { return hudManager; }
	}

	public CameraManager CameraManager
	{
		get { return cameraManager; }
	}

	public bool IsInCinematic { get; set; }

	void Awake()
	{
		// The level name must be set before this component is activated, as Program does.
		Global.LoadedScene = Application.loadedLevelName;
	}
}

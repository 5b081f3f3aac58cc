using UnityEngine;
using Xunit;

// The stand-in's scene is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with no saved preferences.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		PlayerLoop.Clear();
		PlayerLoop.throwExceptions = true;
		PlayerPrefs.DeleteAll();
		Application.loadedLevelName = "TestLevel";
	}

	// What a level holds: a "HUD" object, a camera tagged MainCamera, the player, and the GameManager
	// object with GameParams, built inactive so that its fields are set before Awake, as a scene does.
	protected static GameParams BuildLevel(bool activate = true)
	{
		new GameObject("HUD");
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		GameObject manager = new GameObject("GameManager");
		manager.SetActive(false);
		GameParams gameParams = manager.AddComponent<GameParams>();
		manager.AddComponent<GameManager>();
		manager.AddComponent<CombatManager>();
		manager.AddComponent<TouchControl>();
		gameParams.camera2D = camera.camera;
		gameParams.activePlayer = new GameObject("Player", typeof(BoxCollider), typeof(PlayerController));
		gameParams.activePlayer.layer = LayerMask.NameToLayer("Player");
		manager.SetActive(activate);
		return gameParams;
	}

	protected static void Run(int frames, float deltaTime = 0.1f)
	{
		for (int i = 0; i < frames; i++)
			PlayerLoop.Step(deltaTime);
	}
}

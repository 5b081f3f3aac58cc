// The start: does the engine's part for one small level, as its scene file and its player would.
using UnityEngine;

static class Program
{
	static void Main()
	{
		Screen.width = 1024;
		Screen.height = 768;
		Application.loadedLevelName = "Level1";

		new GameObject("HUD");
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject player = new GameObject("Player");
		player.AddComponent<BoxCollider>();
		player.AddComponent<PlayerController>();

		GameObject manager = new GameObject("GameManager");
		manager.SetActive(false);
		manager.AddComponent<GameManager>();
		manager.AddComponent<CombatManager>();
		manager.AddComponent<TouchControl>();
		GameParams gameParams = manager.AddComponent<GameParams>();
		gameParams.camera2D = camera.camera;
		gameParams.activePlayer = player;
		manager.SetActive(true);

		for (int frame = 0; frame < 10; frame++)
			PlayerLoop.Step(0.1f);

		Debug.Log("HUD panels: " + GameObject.Find("HUD").transform.childCount);
	}
}

/*
 * Checks level start-up and the small triggers and helpers built around it. Level builds the scene
 * through the harness without activating GameParams, so each test first sets what start-up reads
 * (menu flag, animation sets, triggers) and then activates it. Trigger makes a collider object
 * carrying a given component, Other makes a collider that is not the player's, and Log captures
 * the console output of an action. Tests that build a new GameManager or conversation for each
 * case clear the player loop first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	private GameObject player;

	/// <summary>
	/// The returned GameParams is still inactive; tests activate it only after setting what its
	/// start-up reads.
	/// </summary>
	private GameParams Level(bool menu = false)
	{
		GameParams gameParams = BuildLevel(false);
		gameParams.isMenuScene = menu;
		player = gameParams.activePlayer;
		return gameParams;
	}

	private static AnimationsSetHolder Clips(params string[] names)
	{
		AnimationsSetHolder holder = ScriptableObject.CreateInstance<AnimationsSetHolder>();
		foreach (string name in names)
			holder.content.Add(new AnimationClip { name = name });
		return holder;
	}

	/// <summary>
	/// The BoxCollider is added before T, so the object already has a collider when tests send
	/// trigger messages or read its collider.
	/// </summary>
	private static T Trigger<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	private static Collider Other()
	{
		return new GameObject("Other").AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Console.Out is swapped for a StringWriter while action runs and put back afterwards; the
	/// captured text is returned.
	/// </summary>
	private static string Log(Action action)
	{
		TextWriter old = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		action();
		Console.SetOut(old);
		return log.ToString();
	}

	[Fact]
	public void LevelSetUpComputesLayersAddsAnimationsAndCreatesHiddenPanels()
	{
		CameraPursuit pursuit = new GameObject("Pursuit").AddComponent<CameraPursuit>();
		MoveCameraThroughPursuitAction move = new GameObject("Move").AddComponent<MoveCameraThroughPursuitAction>();
		GameParams gameParams = Level();
		gameParams.playerAnimations = Clips("Idle", "Run");
		gameParams.playerAnimationsLevelSpecific = Clips("Climb");
		gameParams.gameObject.SetActive(true);
		Run(1);

		Assert.Same(gameParams, Global.Instance.gameParams);
		// Start-up fills these static layer indices and masks; the test pins their exact values.
		Assert.Equal(new[] { 14, 4, 21 }, new[] { GameParams.triggerLayer, GameParams.waterLayer, GameParams.hudLayer });
		Assert.Equal(new[] { 0x8BC00, 0xF00, 0x300 }, new[] { GameParams.globalMask, GameParams.combatMask, GameParams.enemyMask });
		// The general and level-specific player sets are merged on one AnimationSetup object, and
		// the first general clip becomes its default.
		Animation set = GameObject.Find("AnimationSetup").animation;
		Assert.Equal("Idle", set.clip.name);
		Assert.True(set["Run"] != null && set["Climb"] != null);
		// Start-up turns ShowGUI off on both camera pursuit components that were created before
		// it.
		Assert.False(pursuit.ShowGUI || move.ShowGUI);

		// Every panel is under the HUD and hidden; the fade panel stays shown with its fader off.
		Transform hud = GameObject.Find("HUD").transform;
		// Adding or removing a HUD panel in start-up changes this count.
		Assert.Equal(17, hud.childCount);
		foreach (Transform panel in hud)
			Assert.Equal(panel.gameObject == gameParams.fadeToBlack, panel.gameObject.activeSelf);
		Assert.False(gameParams.fadeToBlack.GetComponent<FadeToBlack>().enabled);
		// The bullet counter button is built with six children.
		Assert.Equal(6, gameParams.CombatBulletCounterButton.transform.childCount);
		Assert.NotNull(gameParams.NonCinematicDialogPanel.transform.Find("Label").GetComponent<UILabel>());
		Assert.NotNull(gameParams.UIRootMenu);

		// Panels are known by path: CreatePanel gives back the one made, ShowPanels skips unknown names.
		HUDManager panels = Global.Instance.gameManager.HUDManager;
		Assert.Same(gameParams.fadeToBlack, panels.CreatePanel("FadeToBlack"));
		// CreateNewPanel, by contrast, returns a new object instead of the existing CinematicMode
		// panel.
		Assert.NotSame(gameParams.CinematicModePanel, panels.CreateNewPanel("CinematicMode"));
		panels.ShowPanels(new List<string> { "ArrowWallHud", "Unknown" }, true);
		Assert.True(gameParams.arrowWallHud.activeSelf);

		GlobalVars vars = gameParams.gameObject.AddComponent<GlobalVars>();
		// true selects the gameplay state and false the start state.
		vars.setNavigationState(true);
		Assert.Equal(GlobalVars.NAVIGATION_STATE.GAMEPLAY, vars.NavigationState);
		vars.setNavigationState(false);
		Assert.Equal(GlobalVars.NAVIGATION_STATE.START, vars.NavigationState);
	}

	[Fact]
	public void MenuSceneHasNoPanelsNorDirectionHelpers()
	{
		GameParams gameParams = Level(true);
		gameParams.gameObject.SetActive(true);
		Global.Instance.gameManager.CameraManager.LastTrigger = Trigger<CameraTrigger>("Camera");
		player.GetComponent<PlayerController>().hasRolled = true;
		Run(2);

		// A menu scene creates no HUD panels and no menu root, and leaves hasRolled set even
		// though a camera trigger is recorded.
		Assert.Equal(0, GameObject.Find("HUD").transform.childCount);
		Assert.Null(gameParams.UIRootMenu);
		Assert.True(player.GetComponent<PlayerController>().hasRolled);
	}

	[Fact]
	public void DirectionHelpersClearOutsideCombatAndCinematicsAfterACameraTrigger()
	{
		GameParams gameParams = Level();
		gameParams.gameObject.SetActive(true);
		CameraTrigger cameraTrigger = Trigger<CameraTrigger>("CameraTrigger");
		PlayerController controller = player.GetComponent<PlayerController>();
		CameraManager cameras = Global.Instance.gameManager.CameraManager;
		controller.controllerDirection = new Vector3(0f, 0f, 0.05f);
		controller.hasRolled = gameParams.inverseDirection = cameras.HelpingDirectionActive = true;
		Run(1);
		// A collider that is not the player's leaves LastTrigger null, so both helpers stay on.
		cameraTrigger.SendMessage("OnTriggerEnter", Other());
		Run(1);
		Assert.Null(cameras.LastTrigger);
		Assert.True(controller.hasRolled && cameras.HelpingDirectionActive);

		// The player's collider records the trigger at once; the helpers are then kept on both in
		// combat and in a cinematic.
		cameraTrigger.SendMessage("OnTriggerEnter", player.collider);
		Assert.Same(cameraTrigger, cameras.LastTrigger);
		Global.Instance.combatManager.isInCombat = true;
		Run(1);
		Global.Instance.combatManager.isInCombat = false;
		Global.Instance.gameManager.IsInCinematic = true;
		Run(1);
		Assert.True(controller.hasRolled && cameras.HelpingDirectionActive);

		// Inside the dead zone but not at rest: only the helping direction goes off.
		Global.Instance.gameManager.IsInCinematic = false;
		Run(1);
		Assert.True(controller.hasRolled);
		Assert.False(cameras.HelpingDirectionActive);
		// At a zero direction, hasRolled and inverseDirection are cleared as well.
		controller.controllerDirection = Vector3.zero;
		Run(1);
		Assert.False(controller.hasRolled || gameParams.inverseDirection);
	}

	private class CheckpointReceiver : MonoBehaviour
	{
		/// <summary>
		/// Receives the list the checkpoint sends: the entering collider and then the checkpoint's
		/// name.
		/// </summary>
		public ArrayList got;
		void OnTriggerEnterCheckpoint(ArrayList list) { got = list; }
	}

	[Fact]
	public void CheckpointStoresSendsSavesAndDisablesForThePlayerOnly()
	{
		Level().gameObject.SetActive(true);
		// Profile 2 makes the save keys Profile2_Scene and Profile2_Checkpoint.
		PlayerPrefs.SetInt("CurrentProfile", 2);
		CheckpointTrigger checkpoint = Trigger<CheckpointTrigger>("Checkpoint_A");
		CheckpointReceiver receiver = checkpoint.gameObject.AddComponent<CheckpointReceiver>();
		Run(1);

		// A collider that is not the player's sends nothing, sets no current checkpoint and leaves
		// the trigger's collider enabled.
		checkpoint.SendMessage("OnTriggerEnter", Other());
		Assert.Null(receiver.got);
		Assert.Null(Global.Instance.gameManager.currentCheckpointTrigger);
		Assert.True(checkpoint.collider.enabled);

		// The player's collider sends the list, records and saves the checkpoint under the profile
		// along with the scene name, and disables the trigger's collider.
		checkpoint.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(new object[] { player.collider, "Checkpoint_A" }, receiver.got.ToArray());
		Assert.Equal("Checkpoint_A", Global.Instance.gameManager.currentCheckpointTrigger);
		Assert.Equal(new[] { "TestLevel", "Checkpoint_A" }, new[] { PlayerPrefs.GetString("Profile2_Scene"), PlayerPrefs.GetString("Profile2_Checkpoint") });
		Assert.False(checkpoint.collider.enabled);
	}

	[Fact]
	public void PointOfInterestShowsTheButtonHidesOnExitOrCinematic()
	{
		GameParams gameParams = Level();
		gameParams.gameObject.SetActive(true);
		PointOfInterestTrigger plain = Trigger<PointOfInterestTrigger>("Poi");
		plain.pointOfInteresetDummy = new GameObject("Look").transform;
		plain.pointOfInteresetDummy.position = new Vector3(1f, 2f, 3f);
		plain.dialogID = 7;
		PointOfInterestTrigger withCamera = Trigger<PointOfInterestTrigger>("PoiCam");
		withCamera.pointOfInteresetDummy = plain.pointOfInteresetDummy;
		withCamera.pointOfInterestCameraDummy = new GameObject("Cam").transform;
		withCamera.pointOfInterestCameraDummy.position = Vector3.one;
		Run(1);
		GameObject buttonGO = gameParams.PointOfInterestButton;
		PointOfInterestButton button = buttonGO.GetComponent<PointOfInterestButton>();

		// A trigger with a camera dummy passes that dummy's position to the button, and leaving
		// hides the button.
		withCamera.SendMessage("OnTriggerEnter", player.collider);
		Assert.True(buttonGO.activeSelf);
		Assert.Equal(Vector3.one, button.cameraPosition);
		withCamera.SendMessage("OnTriggerExit", player.collider);
		Assert.False(buttonGO.activeSelf);

		plain.SendMessage("OnTriggerEnter", player.collider);
		Assert.True(buttonGO.activeSelf);
		Assert.Same(plain, button.trigger);
		Assert.Equal(new Vector3(1f, 2f, 3f), button.pointOfInterest);
		Assert.Null(button.cameraPosition);
		// The dialog id comes from the trigger; minFOV 20 and waitTime 3 are not set by the test.
		Assert.Equal(new object[] { 7, 20, 3f }, new object[] { button.dialogID, button.minFOV, button.waitTime });

		// Entering a cinematic hides the button on the next frame.
		Global.Instance.gameManager.IsInCinematic = true;
		Run(1);
		Assert.False(buttonGO.activeSelf);
	}

	[Fact]
	public void FlurryLogsEachKnownLevelAndNothingForAnUnknownScene()
	{
		// Pairs of scene name and expected event prefix; "Unknown" pairs with null, meaning no
		// logEvent line at all.
		string[] scenes = { "RealMainMenu", "MM_", "S1E1_Intro_RusLab", "Intro_", "S1E1_S01_cheyenne2012", "Chapter_1_",
			"S1E1_S02_cheyenne2001", "Chapter_2_", "S1E1_S03_temple2001_arrival", "Chapter_3_",
			"S1E1_S04.1_slaveVillage2001_exploration", "Chapter_4_1_", "S1E1_S04.2_slaveVillage2001_exploration", "Chapter_4_2_",
			"S1E1_S04.3_slaveVillage2001_exploration", "Chapter_4_3_", "S1E1_S05_slaveVillage2001_escape", "Chapter_5_",
			"S1E1_S06_temple2001_escape", "Chapter_6_", "S1E1_S07_cheyenne2001_briefing2", "Chapter_7_", "S1E1_Credits", "Credits_",
			"Unknown", null };
		for (int i = 0; i < scenes.Length; i += 2)
		{
			// Each round clears the loop and sets the scene name before a new GameManager and
			// trigger start, so start-up sees that name.
			PlayerLoop.Clear();
			Application.loadedLevelName = scenes[i];
			new GameObject("GameManager").AddComponent<GameManager>();
			new GameObject("Flurry").AddComponent<FlurryTrigger>();
			// A known scene logs its _Started event and then its timed _Timer event; for the
			// unknown scene, neither start-up nor MMEpisode1Press writes a logEvent line.
			string log = Log(() => { Run(1); FlurryTrigger.MMEpisode1Press(); });
			if (scenes[i + 1] == null)
				Assert.DoesNotContain("logEvent", log);
			else
				Assert.Contains(scenes[i + 1] + "_Started\nFlurry logEvent: " + scenes[i + 1] + "_Timer (timed)", log);
		}
	}

	[Fact]
	public void MainMenuEpisodePressesLogByChapterProgress()
	{
		Application.loadedLevelName = "RealMainMenu";
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("Flurry").AddComponent<FlurryTrigger>();
		Run(1);
		string[] extra = { "\nMMEpisode2PressBeforePlay", "", "\nMMEpisode2PressAfterFinished" };
		for (int i = 0; i < 3; i++)
		{
			// Chapter progress 0, 50 and 100 add the before-play event, nothing, and the
			// after-finished event after the plain press; the log prefix is stripped so only event
			// names are compared.
			PlayerPrefs.SetInt("Episode0_Chapter0_Progress", i * 50);
			Assert.Equal("MMEpisode2Press" + extra[i] + "\n", Log(FlurryTrigger.MMEpisode2Press).Replace("Flurry logEvent: ", ""));
		}
		Assert.Equal("Flurry logEvent: MMHistoryPress\n", Log(FlurryTrigger.MMHistoryPress));
	}

	[Fact]
	public void CaptionsShowInTurnAndTheRoomOpensTheDoorOnce()
	{
		foreach (Type type in new[] { typeof(MelratorConvHammond), typeof(PelnorixConversacionPoblado) })
		{
			PlayerLoop.Clear();
			GameObject caption = new GameObject("Caption");
			GUIText text = caption.AddComponent<GUIText>();
			caption.AddComponent<MelratorGUITexT>();
			Component conv = new GameObject("Conv").AddComponent(type);
			// objetoTexto is set by reflection, so the same loop body serves both conversation
			// types.
			type.GetField("objetoTexto").SetValue(conv, caption);
			conv.SendMessage("OnTriggerEnter", Other());
			// The first caption shows on entry; after 19 frames the font is black, after 21 the
			// second caption shows, it stays through 59 frames and is cleared by 61.
			Assert.Equal("Hammond: Dirijase a la sala del Stargate", text.text);
			Run(19);
			Assert.Equal(Color.black, text.font.material.color);
			Run(2);
			Assert.Equal("Hammond: sus compañeros le esperan alli", text.text);
			Run(38);
			Assert.StartsWith("Hammond: sus", text.text);
			Run(2);
			Assert.Equal("", text.text);
		}

		GameObject door = new GameObject("Door");
		door.SetActive(false);
		MelratorEntrarCuarto room = Trigger<MelratorEntrarCuarto>("Room");
		room.puerta = door;
		room.SendMessage("OnTriggerEnter", Other());
		Assert.True(door.activeSelf);
		// Entering also destroys the room component, and Unity's overloaded == makes a destroyed
		// component compare equal to null.
		Assert.True(room == null);
	}

	[Fact]
	public void DataHoldersKeepTheirListAndEmptyComponentsRunWithoutEffect()
	{
		var waves = new List<EnemyWave> { new EnemyWave() };
		EnemyWaveHolder holder = ScriptableObject.CreateInstance<EnemyWaveHolder>();
		holder.GetEnemyWaveHolder(waves);
		// The holder keeps the list it was given, not a copy.
		Assert.Same(waves, holder.content);

		GameObject go = new GameObject("Empty");
		foreach (Type type in new[] { typeof(GlobalQuality), typeof(MelratorCerrarPuerta), typeof(PPAssemblyLocator),
			typeof(CheckEnemyTemplate), typeof(CheckEnemyWaves), typeof(WaveContainer) })
			go.AddComponent(type);
		// Each of these components runs for two frames on one object; the test passes as long as
		// nothing throws.
		Run(2);
	}
}

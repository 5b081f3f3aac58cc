// The start: does the engine's part for one small level, as its scene file and its player would.
using UnityEngine;

static class Program
{
	static GameObject player;

	static void Main()
	{
		// These are set before the manager is activated, because GameManager.Awake copies the
		// level name into Global.LoadedScene.
		Screen.width = 1024;
		Screen.height = 768;
		Application.loadedLevelName = "S1E1_S01_cheyenne2012";

		// HUDManager puts each panel it makes under the object named HUD, so the child count
		// logged at the end is the number of panels made.
		new GameObject("HUD");
		GameObject camera = new GameObject("Main Camera");
		// The tag lets Camera.main find this camera, and Camera.main is what
		// CameraManager.GetCurrentCamera returns.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		player = new GameObject("Player");
		player.AddComponent<BoxCollider>();
		player.AddComponent<PlayerController>();

		// The manager is built inactive so that its fields are set before Awake, as a scene does.
		GameObject manager = new GameObject("GameManager");
		manager.SetActive(false);
		GameParams gameParams = manager.AddComponent<GameParams>();
		manager.AddComponent<GameManager>();
		manager.AddComponent<CombatManager>();
		manager.AddComponent<TouchControl>();
		gameParams.camera2D = camera.camera;
		gameParams.activePlayer = player;
		manager.SetActive(true);
		new GameObject("Flurry").AddComponent<FlurryTrigger>();

		GameObject checkpoint = new GameObject("Checkpoint_1");
		checkpoint.transform.position = new Vector3(4, 0, 0);
		checkpoint.AddComponent<BoxCollider>();
		checkpoint.AddComponent<CheckpointTrigger>();

		GameObject npc = Npc();
		AudioSource voice = new GameObject("NPCVoiceHolder").AddComponent<AudioSource>();
		voice.playOnAwake = false;
		// 88200 samples at 44100 Hz on one channel make a two-second clip.
		voice.clip = AudioClip.Create("NPCVoice", 88200, 1, 44100, true, false);
		NonCinematicDialog dialog = new NonCinematicDialog(null);
		dialog.enabled = true;
		dialog.justOneSentence = false;
		dialog.minTimeBetweenTexts = dialog.maxTimeBetweenTexts = 0.5f;
		dialog.npcAttachedList.Add(npc);
		// Only the first line has a voice; the second is text alone.
		dialog.sentenceList.Add(Line("Hi, go home now.", voice));
		dialog.sentenceList.Add(Line("The village is not safe.", null));
		new GameObject("Dialogs").AddComponent<NonCinematicDialogContainer>().dialogList.Add(dialog);

		Conversation conversation = Conversation();

		// Holds the last subtitle seen, so each new subtitle is logged once.
		string shown = null;
		for (int frame = 0; frame < 100; frame++)
		{
			PlayerLoop.Step(0.1f);
			// The player walks from the NPC to the checkpoint, where the conversation starts.
			player.transform.position = new Vector3(frame * 0.1f, 0, 0);
			// On frame 40 the player is at x = 40 × 0.1 = 4, the checkpoint's x, and the trigger
			// call is made there by SendMessage.
			if (frame == 40)
			{
				checkpoint.SendMessage("OnTriggerEnter", player.collider);
				conversation.Run();
			}
			// The non-cinematic panel wins when both panels show, and an inactive panel counts as
			// nothing shown.
			string now = Shown(gameParams.NonCinematicDialogPanel) ?? Shown(gameParams.CinematicDialogPanel);
			if (now != shown && now != null)
				Debug.Log("Subtitle: " + now);
			shown = now;
			// Frame 41 comes just after Run. At 0.1 per step, the 4-second cutscene started on
			// frame 40 would end near frame 80, before frame 90.
			if (frame == 41 || frame == 90)
				Debug.Log("In cinematic: " + Global.Instance.gameManager.IsInCinematic);
		}
		Debug.Log("HUD panels: " + GameObject.Find("HUD").transform.childCount);
		Debug.Log("Checkpoint saved: " + PlayerPrefs.GetString("Profile0_Checkpoint"));
	}

	static string Shown(GameObject panel)
	{
		// Returns null when the panel is inactive. Otherwise the panel must have a child named
		// Label with a UILabel.
		return panel.activeSelf ? panel.transform.Find("Label").GetComponent<UILabel>().text : null;
	}

	// A conversation whose cutscene has one camera shot and two lines.
	static Conversation Conversation()
	{
		Conversation conversation = new GameObject("Conversation").AddComponent<Conversation>();
		GameObject scene = Cutscene.CreateCutscene();
		scene.transform.parent = conversation.transform;
		Cutscene cutscene = scene.GetComponent<Cutscene>();
		// Four seconds cover the shot (0 to 4) and both lines, which end at 2.0 and 3.7.
		cutscene.duration = cutscene.outPoint = 4;
		conversation.MainBranch.cutscene = cutscene;
		CutsceneCameraAction shot = Action<CutsceneCameraAction>(cutscene.GetGroup(0), 0, 4);
		shot.targetCamera = new GameObject("Shot", typeof(Camera)).camera;
		// The shot camera starts off; CutsceneCameraAction.Play turns it on and EndConversation
		// turns it off.
		shot.targetCamera.enabled = false;
		CutsceneSubtitleAction line = Action<CutsceneSubtitleAction>(cutscene.GetGroup(1), 0.5f, 1.5f);
		// The speaker names match keys of ConversationsColors.
		line.entityName = "Hammond";
		line.text = "Welcome back.";
		// This line starts at 2.2, after the first ends at 0.5 + 1.5 = 2.0, so no subtitle shows
		// between them.
		line = Action<CutsceneSubtitleAction>(cutscene.GetGroup(1), 2.2f, 1.5f);
		line.entityName = "Carter";
		line.text = "Thank you, sir.";
		return conversation;
	}

	static T Action<T>(CutsceneGroup group, float start, float duration) where T : CutsceneAction
	{
		// Setting group lets the action reach its cutscene through group.Owner. The action goes on
		// the group's first track, which must already exist.
		T action = ScriptableObject.CreateInstance<T>();
		action.group = group;
		action.startSecond = start;
		action.durationSeconds = duration;
		group.GetTrack(0).actions.Add(action);
		return action;
	}

	// An NPC whose model has the clips its facial data names (blank placeholders).
	static GameObject Npc()
	{
		GameObject npc = new GameObject("NPC");
		npc.transform.position = new Vector3(-1, 0, 0);
		GameObject model = new GameObject("NPCModel");
		model.transform.parent = npc.transform;
		Animation anim = model.AddComponent<Animation>();
		foreach (string name in new[] { "Idle", "Parpadeo", "MoodHappy", "MoodSad", "MoodAngry", "VisemeA", "VisemeO",
			"VisemeE", "VisemeMBP", "VisemeFV", "VisemeW", "VisemeC" })
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			clip.length = name == "Parpadeo" ? 0.15f : 1;
			anim.AddClip(clip, name);
		}
		// The looping idle clip is also Entity.defaultAnimation, the clip PlayIdle returns to.
		anim.clip = anim["Idle"].clip;
		anim.clip.wrapMode = WrapMode.Loop;
		Entity entity = npc.AddComponent<Entity>();
		// The model's name, NPCModel, is the key for the facial data file.
		entity.modelObject = model;
		entity.defaultAnimation = anim.clip;
		npc.AddComponent<Controller>();
		npc.AddComponent<HeadLookController>();
		npc.AddComponent<InteractiveEntity>();
		npc.AddComponent<LipSyncer>();
		return npc;
	}

	static NonCinematicDialogSentence Line(string text, AudioSource sound)
	{
		NonCinematicDialogSentence line = ScriptableObject.CreateInstance<NonCinematicDialogSentence>();
		line.text = text;
		line.timeStay = 1.5f;
		line.attachedSound = sound;
		line.audioMinDistance = 2;
		line.audioMaxDistance = 10;
		return line;
	}
}

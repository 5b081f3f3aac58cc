/*
 * Builds a conversation level whose cutscene is filled in by hand, then steps it frame by frame
 * and checks cameras, subtitles, animation, mood and QTE state against the playhead. Level creates
 * the character, the two cameras and the cutscene, adds every action through Act and runs one
 * frame, so each test calls it before conv.Run. Subtitle, InCinematic, Talking and PanelLines read
 * results back from the HUD panel, the game manager and the character's Animation. Click and Touch
 * give exactly one frame of input and then release it. Tests that build a second level clear the
 * player loop first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A level with a conversation whose cutscene has two camera shots, two subtitle lines, a
/// character animation and a mood change, and a QTE span from 4 to 5 s (6 s in all).
/// </summary>
public class CutsceneTests : SceneTest
{
	GameParams gameParams;
	/// <summary>
	/// Created by Level: tealc is the only character the cutscene's own group targets, and shotA
	/// and shotB are the cameras the two camera actions turn on in turn.
	/// </summary>
	GameObject tealc, shotA, shotB;
	Conversation conv;
	Cutscene cs;

	/// <summary>
	/// Creates an action of type T, sets its group and its span from start for duration seconds,
	/// and appends it to the given track of g, so that track must already exist in the group.
	/// </summary>
	static T Act<T>(CutsceneGroup g, int track, float start, float duration) where T : CutsceneAction
	{
		T a = ScriptableObject.CreateInstance<T>();
		a.group = g;
		a.startSecond = start;
		a.durationSeconds = duration;
		g.GetTrack(track).actions.Add(a);
		return a;
	}

	void Level(bool branches = false, string speaker = "Tealc")
	{
		gameParams = BuildLevel();

		tealc = new GameObject("Tealc");
		// Kept inactive while the model, Entity and FacialSystem are attached, and activated only
		// at the end, so those components start with modelObject and the default clip already set.
		tealc.SetActive(false);
		GameObject model = new GameObject("TealcModel", typeof(Animation));
		model.transform.parent = tealc.transform;
		Entity entity = tealc.AddComponent<Entity>();
		entity.modelObject = model;
		entity.defaultAnimation = new AnimationClip { name = "Idle", length = 2 };
		model.animation.AddClip(entity.defaultAnimation, "Idle");
		tealc.AddComponent<FacialSystem>();
		tealc.SetActive(true);
		shotA = new GameObject("ShotA", typeof(Camera));
		shotB = new GameObject("ShotB", typeof(Camera));
		// Both cameras start disabled, so the asserts can read which one the camera actions
		// switched on.
		shotA.camera.enabled = shotB.camera.enabled = false;

		conv = new GameObject("Conversation").AddComponent<Conversation>();
		GameObject csObject = Cutscene.CreateCutscene();
		csObject.transform.parent = conv.transform;
		cs = csObject.GetComponent<Cutscene>();
		// Duration and out point are both 6 s; the second camera and second subtitle end exactly
		// there.
		cs.duration = cs.outPoint = 6;
		conv.MainBranch.cutscene = cs;
		// With a child branch, a tap jumps the playhead to the next subtitle (second test);
		// without one, the first test expects the skip offer instead.
		if (branches)
			conv.MainBranch.ChildBranches.Add(new ConversationBranch());
		// The group indices used below depend on a new cutscene having five groups: 0 for cameras,
		// 1 for subtitles, 4 for the QTE span.
		Assert.Equal(5, cs.GetNumGroups());

		Act<CutsceneCameraAction>(cs.GetGroup(0), 0, 0, 3).targetCamera = shotA.camera;
		Act<CutsceneCameraAction>(cs.GetGroup(0), 0, 3, 3).targetCamera = shotB.camera;
		// The first line runs from 0.5 to 2.5 s, and its text has two lines, so PanelLines reads 2
		// while it shows.
		CutsceneSubtitleAction line = Act<CutsceneSubtitleAction>(cs.GetGroup(1), 0, 0.5f, 2);
		line.entityName = speaker;
		line.text = "Indeed.\nKree!";
		line = Act<CutsceneSubtitleAction>(cs.GetGroup(1), 0, 3, 2);
		line.entityName = "Oneill";
		line.text = "Let's go.";
		Act<CutsceneAction>(cs.GetGroup(4), 0, 4, 1);
		// The extra group targets the character, with Talk on track 0 from 0 to 4 s and the Angry
		// mood on track 1 from 1 to 3 s.
		CutsceneGroup character = cs.AddGroup();
		character.target = tealc;
		character.AddTrack(CutsceneTrackType.Event);
		character.AddTrack(CutsceneTrackType.Event);
		Act<CutsceneAnimAction>(character, 0, 0, 4).clip = new AnimationClip { name = "Talk", length = 4 };
		Act<CutsceneMoodAction>(character, 1, 1, 2).mood = "Angry";
		Run(1);
	}

	string Subtitle
	{
		get
		{
			GameObject panel = gameParams.CinematicDialogPanel;
			// Returns null while the cinematic panel is hidden, so a test can assert that no
			// subtitle is showing.
			return panel.activeSelf ? panel.transform.Find("Label").GetComponent<UILabel>().text : null;
		}
	}

	bool InCinematic
	{
		get { return Global.Instance.gameManager.IsInCinematic; }
	}

	bool Talking
	{
		get { return tealc.GetComponent<Entity>().modelObject.animation.IsPlaying("Talk"); }
	}

	static void Click()
	{
		Input.SetMouseButton(0, true);
		Run(1);
		Input.SetMouseButton(0, false);
	}

	// A finger put down on a device, away from the HUD.
	static void Touch()
	{
		// Android is set only for this one frame so the touch list is read, then the editor
		// platform is restored; the touch at (10, 10) stays away from the HUD.
		Application.platform = RuntimePlatform.Android;
		Input.touches = new[] { new Touch { position = new Vector2(10, 10), phase = TouchPhase.Began } };
		Run(1);
		Input.touches = null;
		Application.platform = RuntimePlatform.WindowsEditor;
	}

	float PanelLines
	{
		// The panel's vertical scale is read as the number of text lines shown.
		get { return gameParams.CinematicDialogPanel.transform.localScale.y; }
	}

	[Fact]
	public void ConversationPlaysItsCutsceneWithSubtitles()
	{
		Level();
		conv.Run();
		// After 10 frames, about 1 s in, shot A is live, the first line shows and Talk is playing.
		Run(10);
		Assert.True(InCinematic);
		Assert.True(shotA.camera.enabled && !shotB.camera.enabled && Talking);
		Assert.Equal("MainCamera", shotA.tag);
		// The expected text replaces the raw speaker name with a display name and a colour tag,
		// and <-> ends the colour.
		Assert.Equal("<C8A050>Teal'c: <->Indeed.\nKree!", Subtitle);
		Assert.Equal(2, PanelLines);
		Run(5);
		Assert.Equal("Angry", tealc.GetComponent<FacialSystem>().Mood);
		// By about 2.5 s the first line is gone; at about 3.2 s shot B and the second line are up,
		// and the mood action (1–3 s) has ended.
		Run(10);
		Assert.Null(Subtitle);
		Run(7);
		Assert.True(shotB.camera.enabled && !shotA.camera.enabled);
		Assert.Equal("<5AA0FF>O'Neill: <->Let's go.", Subtitle);
		Assert.Equal(1, PanelLines);
		Assert.Equal(string.Empty, tealc.GetComponent<FacialSystem>().Mood);
		Run(30);
		// About 6.2 s in, the 6 s cutscene has stopped and everything it switched on is off again.
		Assert.Equal(CutsceneState.Stopped, cs.state);
		Assert.False(InCinematic || shotB.camera.enabled || Talking);
		Assert.Null(Subtitle);

		// A touch in a conversation with no branches offers the skip instead of jumping.
		conv.Run();
		Run(10);
		Click();
		Assert.True(conv.ShowSkipCinematic);
		// The playhead kept running past 1 s instead of jumping to a subtitle start.
		Assert.True(cs.playhead > 1);

		PlayerLoop.Clear();
		// A speaker with no known display name makes playback throw KeyNotFoundException once the
		// line is reached.
		Level(speaker: "Nobody");
		conv.Run();
		Assert.Throws<KeyNotFoundException>(() => Run(10));
	}

	[Fact]
	public void TouchJumpsPauseResumesSetTimeRestoresAndSkipEnds()
	{
		Level(branches: true);
		// With saveInitialState set, SetTime below puts the character back at (1, 2, 3), where it
		// stood when the cutscene started.
		cs.saveInitialState = true;
		tealc.transform.position = new Vector3(1, 2, 3);
		conv.Run();
		Run(3);
		Touch();
		// A touch about 0.3 s in jumps to 0.5 s, the start of the first line, and playback goes
		// on.
		Assert.Equal(0.5f, cs.playhead, 3);
		Assert.Equal(CutsceneState.Playing, cs.state);
		Run(5);
		Click();
		// A click jumps to 3 s, where the next line and shot B start.
		Assert.Equal(3, cs.playhead, 3);
		Run(1);
		Assert.Equal("<5AA0FF>O'Neill: <->Let's go.", Subtitle);
		Assert.True(shotB.camera.enabled && Talking);

		cs.PauseCutscene();
		Run(5);
		Assert.Equal(CutsceneState.Paused, cs.state);
		// The frame after the jump brings the playhead to 3.1 s, and five paused frames leave it
		// there.
		Assert.Equal(3.1f, cs.playhead, 3);
		Click();
		Run(4);
		Assert.Equal(3.5f, cs.playhead, 3);

		tealc.transform.position = Vector3.zero;
		// SetTime moves the playhead while staying paused and applies the actions at 1.5 s: shot A
		// and the Angry mood (1–3 s).
		cs.SetTime(1.5f);
		Assert.Equal(new Vector3(1, 2, 3), tealc.transform.position);
		Assert.Equal(CutsceneState.Paused, cs.state);
		Assert.Equal(1.5f, cs.playhead, 3);
		Assert.True(shotA.camera.enabled && !shotB.camera.enabled);
		Assert.Equal("Angry", tealc.GetComponent<FacialSystem>().Mood);

		cs.OnSkipCutscene();
		Run(1);
		Assert.Equal(CutsceneState.Stopped, cs.state);
		Assert.False(InCinematic || shotA.camera.enabled || shotB.camera.enabled);

		// Skipped to its end, an end-of-level cutscene forces the conversation's end.
		cs.endOfLevel = true;
		conv.Run();
		int ends = 0;
		// Counts calls to the end callback; the click near 3.5 s must make it fire exactly once.
		cs.endFunction = () => ends++;
		Run(35);
		Click();
		Assert.False(InCinematic);
		Assert.Equal(1, ends);

		// After 65 frames the looping 6 s cutscene has wrapped back to about 0.4 s, under shot A.
		cs.Loop = true;
		conv.Run();
		Run(65);
		Assert.Equal(CutsceneState.Playing, cs.state);
		Assert.Equal(0.4f, cs.playhead, 3);
		Assert.True(shotA.camera.enabled);
	}

	[Fact]
	public void QteSlowsTapTapShowsAndFailedQteRerunsOnce()
	{
		Level();
		conv.Run();
		Run(10);
		AnimationState talk = tealc.GetComponent<Entity>().modelObject.animation["Talk"];
		// The start flag enters the Qte state and halves both the master clip and the character's
		// Talk clip.
		conv.QteEventStart = true;
		Run(10);
		Assert.Equal(CutsceneState.Qte, cs.state);
		Assert.Equal(0.5f, cs.animation["master"].speed);
		Assert.Equal(0.5f, talk.speed);
		// The stop flag returns to Playing at full speed and clears both flags.
		conv.QteEventStop = true;
		Run(1);
		Assert.Equal(CutsceneState.Playing, cs.state);
		Assert.False(conv.QteEventStart || conv.QteEventStop);
		Assert.Equal(1, cs.animation["master"].speed);
		Assert.Equal(1, talk.speed);

		// Tapped on, the scene runs slowly past the QTE's end: correct, shown once.
		QTETapTapEvent tapTap = new QTETapTapEvent();
		tapTap.correctFeedback = new GameObject("Correct");
		tapTap.wrongFeedback = new GameObject("Wrong");
		cs.taptapEvent = tapTap;
		// TapOK slows the master clip to 0.4 and the character's clip to 0.1.
		cs.state = CutsceneState.TapOK;
		Run(1);
		Assert.Equal(0.4f, cs.animation["master"].speed);
		Assert.Equal(0.1f, talk.speed);
		// The tap event stays attached until at least 4.5 s, inside the 4–5 s QTE span, and is
		// cleared later.
		while (cs.playhead < 4.5f)
			Run(1);
		Assert.Same(tapTap, cs.taptapEvent);
		Run(20);
		Assert.Null(cs.taptapEvent);
		Assert.True(tapTap.correctFeedback.activeSelf && !tapTap.wrongFeedback.activeSelf);

		// Tapped too slowly, it runs back to the start: wrong.
		conv.Run();
		Run(10);
		cs.taptapEvent = tapTap;
		cs.state = CutsceneState.TapWrong;
		Run(30);
		Assert.True(tapTap.wrongFeedback.activeSelf && !tapTap.correctFeedback.activeSelf);

		// A failed QTE outside a checkpoint plays the conversation again, once.
		conv.Run();
		int starts = 0;
		cs.startFunction = () => starts++;
		conv.FailQte = conv.IsNotCheckpoint = true;
		// 62 frames pass the 6 s end; the conversation is playing again and FailQte has been
		// cleared, and after another 62 frames the start callback has run twice and the cinematic
		// is over.
		Run(62);
		Assert.True(InCinematic && cs.state == CutsceneState.Playing);
		Assert.False(conv.FailQte);
		Run(62);
		Assert.Equal(2, starts);
		Assert.False(InCinematic);
	}
}

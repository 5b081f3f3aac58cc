/*
 * Drives ambient dialogs that play outside cutscenes. Level builds a guard and a farmer, a
 * receiver for the finish event, and a dialog made from text/time pairs inside an inactive
 * container. Begin activates the container for one frame so the dialog starts, then stores the HUD
 * panel used by Label. The tests step frames and check the subtitle, the voice, head look,
 * controllers, touchability and how many times the finish event arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Counts the finish message the dialog sends to objToCall; a dialog that ends normally calls it
/// once, and a destroyed dialog does not call it at all.
/// </summary>
public class DialogReceiver : MonoBehaviour
{
	public int calls;
	void NonCinematicFinished() { calls++; }
}

/// <summary>
/// Ambient dialogs: a level with a guard (nearest the player), a farmer and a container.
/// </summary>
public class DialogTests : SceneTest
{
	GameObject player, guard, farmer, panel;
	DialogReceiver receiver;
	NonCinematicDialogContainer container;
	/// <summary>
	/// One Wave clip is shared by both models and by the first line's attachedAnimation.
	/// </summary>
	AnimationClip wave = new AnimationClip { name = "Wave", length = 0.8f };

	/// <summary>
	/// Builds an NPC at x on the X axis, with a model child that can play Wave and the components a
	/// dialog switches: controller, head look, interaction and lip sync.
	/// </summary>
	GameObject Npc(string name, float x)
	{
		GameObject npc = new GameObject(name);
		npc.transform.position = new Vector3(x, 0, 0);
		GameObject model = new GameObject(name + "Model");
		model.transform.parent = npc.transform;
		model.AddComponent<Animation>().AddClip(wave, "Wave");
		npc.AddComponent<Entity>().modelObject = model;
		npc.AddComponent<Controller>();
		npc.AddComponent<HeadLookController>();
		npc.AddComponent<InteractiveEntity>();
		npc.AddComponent<LipSyncer>();
		return npc;
	}

	// Lines: text/timeStay pairs; the first has the wave and a voice held by "GuardVoice".
	NonCinematicDialog Level(params object[] lines)
	{
		player = BuildLevel().activePlayer;
		guard = Npc("Guard", -3);
		farmer = Npc("Farmer", 5);
		receiver = new GameObject("Quest").AddComponent<DialogReceiver>();

		NonCinematicDialog dialog = new NonCinematicDialog(null);
		// lines alternates string text and float time; the casts unbox, so callers must pass float
		// literals such as 2f.
		for (int i = 0; i < lines.Length; i += 2)
		{
			NonCinematicDialogSentence line = ScriptableObject.CreateInstance<NonCinematicDialogSentence>();
			line.text = (string)lines[i];
			line.timeStay = (float)lines[i + 1];
			dialog.sentenceList.Add(line);
		}
		// Only a non-empty dialog gets the voice and the wave; Level() with no pairs builds an
		// empty dialog.
		if (lines.Length > 0)
		{
			AudioSource voice = new GameObject("GuardVoice").AddComponent<AudioSource>();
			voice.playOnAwake = false;
			// 88200 samples at 44100 Hz make a 2 s clip.
			voice.clip = AudioClip.Create("hello", 88200, 1, 44100, true, false);
			dialog.sentenceList[0].attachedSound = voice;
			dialog.sentenceList[0].attachedAnimation = wave;
		}
		dialog.enabled = true;
		dialog.justOneSentence = false;
		// Equal minimum and maximum fix the gap between lines at 1 s.
		dialog.minTimeBetweenTexts = dialog.maxTimeBetweenTexts = 1;
		dialog.activateHeadLookWhenFinish = dialog.activateTouchableWhenFinish = true;
		dialog.sendEvent = true;
		dialog.objToCall = receiver.gameObject;
		dialog.npcAttachedList = new List<GameObject> { guard, farmer };
		GameObject holder = new GameObject("Dialogs");
		// The container stays inactive until Begin, so every dialog setting is in place before it
		// starts.
		holder.SetActive(false);
		container = holder.AddComponent<NonCinematicDialogContainer>();
		container.dialogList.Add(dialog);
		return dialog;
	}

	void Begin()
	{
		container.gameObject.SetActive(true);
		Run(1);
		panel = Global.Instance.gameParams.NonCinematicDialogPanel;
	}

	string Label { get { return panel.activeSelf ? panel.transform.Find("Label").GetComponent<UILabel>().text : null; } }
	AudioSource Voice { get { return guard.GetComponent<AudioSource>(); } }

	[Fact]
	public void SequentialDialogPlaysEachLineThenFinishesOnce()
	{
		Level("Hello", 2f, ".", 1f, "Move along", 1.5f);
		Begin();
		Assert.Equal("Hello", Label);
		Assert.True(Voice.isPlaying);
		Assert.Same(Voice, guard.GetComponent<LipSyncer>().sourceSound);
		Assert.Null(farmer.GetComponent<AudioSource>());
		Assert.True(farmer.GetComponentInChildren<Animation>().IsPlaying("Wave"));
		Assert.False(guard.GetComponent<Controller>().enabled);
		Assert.False(guard.GetComponent<InteractiveEntity>().enabled);
		Assert.True(guard.GetComponent<HeadLookController>().Active);
		// About 2.2 s in, Hello has gone and the guard's controller is back on, although the
		// dialog has not finished.
		Run(21);
		Assert.Null(Label);
		Assert.True(guard.GetComponent<Controller>().enabled);
		Run(10); // "." at 3 s: no subtitle
		Assert.Null(Label);
		// The last line shows from 5 s, after the 1 s "." and a 1 s gap; no finish event has been
		// sent yet.
		Run(23);
		Assert.Equal("Move along", Label);
		Assert.Equal(0, receiver.calls);
		Run(30);
		// Once it ends, touch comes back on, head look goes off as the finish flags ask, and the
		// receiver has been called exactly once.
		Assert.Null(Label);
		Assert.True(guard.GetComponent<InteractiveEntity>().enabled);
		Assert.False(guard.GetComponent<HeadLookController>().Active);
		Assert.Equal(1, receiver.calls);
	}

	[Fact]
	public void RandomDialogDrawsEveryLineBeforeRepeating()
	{
		NonCinematicDialog dialog = Level("A", 0.5f, "B", 0.5f, "C", 0.5f);
		dialog.randomText = true;
		dialog.dontLoop = false;
		dialog.minTimeBetweenTexts = dialog.maxTimeBetweenTexts = 0.5f;
		Begin();
		// Each line shows for 0.5 s, then the panel hides for 0.5 s.
		List<string> seen = new List<string>();
		// Records a line each time the label goes from hidden to shown; at 0.5 s shown plus 0.5 s
		// hidden per line, the fourth appears at 3 s.
		for (string last = null; Time.time < 10 && seen.Count < 4; last = Label, Run(1))
			if (Label != null && last == null)
				seen.Add(Label);
		Assert.Equal(4, seen.Count);
		Assert.InRange(Time.time, 3, 3.25f);
		List<string> firstThree = seen.GetRange(0, 3);
		firstThree.Sort();
		// The first three draws are A, B and C in some order, so no line repeats before every line
		// has shown; dontLoop false keeps the dialog enabled.
		Assert.Equal(new List<string> { "A", "B", "C" }, firstThree);
		Assert.True(dialog.enabled);
	}

	[Fact]
	public void JustOneSentenceOrEmptyListEnds()
	{
		NonCinematicDialog dialog = Level("Hello", 1f, "Bye", 1f);
		dialog.justOneSentence = true;
		Begin();
		Assert.Equal("Hello", Label);
		Run(40);
		Assert.False(dialog.enabled);
		// Calling Update on the finished dialog must not send a second finish event.
		dialog.Update(); // finished, with no line left
		Assert.Equal(1, receiver.calls);
		Assert.Null(Label);

		PlayerLoop.Clear();
		// An empty dialog disables itself and sends its finish event on its first frame; receiver
		// here is the one from the new level.
		dialog = Level();
		Begin();
		Assert.False(dialog.enabled);
		Assert.Equal(1, receiver.calls);
	}

	[Fact]
	public void SubtitleFadesWithDistanceAndHidesWhenOff()
	{
		NonCinematicDialog dialog = Level("Hello", 5f);
		dialog.sentenceList[0].audioMinDistance = 2;
		dialog.sentenceList[0].audioMaxDistance = 10;
		player.transform.position = new Vector3(-3, 0, 6); // guard 6 away, farmer 10
		Begin();
		UILabel label = panel.transform.Find("Label").GetComponent<UILabel>();
		// At 6 away the alpha is (10 − 6) / (10 − 2) = 0.5; within 2 it reads 1, and beyond 10 it
		// reads 0.
		Assert.Equal(0.5f, label.alpha, 3);
		player.transform.position = new Vector3(-2, 0, 0);
		Run(1);
		Assert.Equal(1f, label.alpha);
		player.transform.position = new Vector3(-14, 0, 0);
		Run(1);
		Assert.Equal(0f, label.alpha);
		// Turning the Subtitles preference off hides the panel on the next frame.
		PlayerPrefs.SetInt("Subtitles", 0);
		Run(1);
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void DestroyCurrentDialogStopsTheSoundAndSendsNoEvent()
	{
		Level("Hello", 1f, "Bye", 1f);
		Begin();
		Assert.True(Voice.isPlaying);
		// Destroying the dialog stops the voice at once, and no finish event arrives even after 80
		// more frames.
		container.DestroyCurrentDialog();
		Assert.False(Voice.isPlaying);
		Run(80);
		Assert.Equal(0, receiver.calls);
	}
}

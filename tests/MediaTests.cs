/*
 * Exercises small standalone components one at a time: touch tracking from the mouse and from
 * device touches, a frame-by-frame video texture with optional audio, a camera viewport fitted
 * between two corner objects, spline node placement, a bouncing ball, the tween samples, a sample
 * GUI and the phoneme analyser. Each test sets the screen size, platform, preferences or step
 * length it needs, then steps frames with Run or PlayerLoop.Step. The device test puts the editor
 * platform back in a finally block so later tests do not run as Android.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Touch input, video texture, viewport camera, spline path, bounce, tween samples, phoneme flag.
/// </summary>
public class MediaTests : SceneTest
{
	[Fact]
	public void TouchControlFollowsTheMouse()
	{
		// On a 1000×500 screen the point (500, 250) is the viewport centre (0.5, 0.5).
		Screen.width = 1000;
		Screen.height = 500;
		new GameObject("Input").AddComponent<TouchControl>();
		Run(1);
		Assert.Equal(0, TouchControl.nFingers);

		Input.mousePosition = new Vector3(500, 250, 0);
		Input.SetMouseButton(0, true);
		Run(1);
		TouchMouse f = TouchControl.fingers[0];
		Assert.Equal(TouchPhase.Began, f.phase);
		Assert.Equal(new Vector2(0.5f, 0.5f), f.positionViewport);
		Assert.Equal(1, TouchControl.nFingers);

		// A move of 8 pixels still counts as stationary, 20 pixels counts as moved, and coming
		// back to the start still reads Moved.
		Input.mousePosition = new Vector3(508, 250, 0);
		Run(1);
		Assert.Equal(TouchPhase.Stationary, f.phase);
		Assert.Equal(new Vector2(8, 0), f.deltaPosition);
		Input.mousePosition = new Vector3(520, 250, 0);
		Run(1);
		Assert.Equal(TouchPhase.Moved, f.phase);
		Input.mousePosition = new Vector3(500, 250, 0);
		Run(1);
		Assert.Equal(TouchPhase.Moved, f.phase);

		// After release, the finger stays one frame as Ended and is still counted, then it is
		// removed.
		Input.SetMouseButton(0, false);
		Run(1);
		Assert.Equal(TouchPhase.Ended, TouchControl.fingers[0].phase);
		Assert.Equal(1, TouchControl.nFingers);
		Run(1);
		Assert.Null(TouchControl.fingers[0]);
		Assert.Equal(0, TouchControl.nFingers);
	}

	[Fact]
	public void TouchControlTracksFingersOnDevice()
	{
		Screen.width = 1000;
		Screen.height = 500;
		Application.platform = RuntimePlatform.Android;
		try
		{
			new GameObject("Input").AddComponent<TouchControl>();
			Input.touches = new[]
			{
				new Touch { fingerId = 0, position = new Vector2(100, 100), phase = TouchPhase.Began },
				new Touch { fingerId = 3, position = new Vector2(500, 250), phase = TouchPhase.Began },
			};
			Run(1);
			Assert.Equal(2, TouchControl.nFingers);
			// Fingers are indexed by fingerId, so finger 3 sits at index 3 and keeps its start
			// position while it moves.
			Assert.Equal(new Vector2(0.5f, 0.5f), TouchControl.fingers[3].startPositionViewport);

			Input.touches = new[]
			{
				new Touch { fingerId = 0, position = new Vector2(130, 100), deltaPosition = new Vector2(30, 0), phase = TouchPhase.Moved },
				new Touch { fingerId = 3, position = new Vector2(600, 250), deltaPosition = new Vector2(5, 0), phase = TouchPhase.Moved },
			};
			Run(1);
			// Finger 0's 30-pixel step is read back as a delta of (60, 0) and still counts as
			// stationary, while finger 3, moving 100 pixels, is Moved.
			Assert.Equal(TouchPhase.Stationary, TouchControl.fingers[0].phase);
			Assert.Equal(new Vector2(60, 0), TouchControl.fingers[0].deltaPosition);
			Assert.Equal(TouchPhase.Moved, TouchControl.fingers[3].phase);
			Assert.Equal(new Vector2(0.5f, 0.5f), TouchControl.fingers[3].startPositionViewport);

			// A finger missing from the touch list is dropped at once, while an Ended one stays
			// for one more frame.
			Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2(130, 100), phase = TouchPhase.Ended } };
			Run(1);
			Assert.Equal(1, TouchControl.nFingers);
			Assert.Equal(TouchPhase.Ended, TouchControl.fingers[0].phase);
			Assert.Null(TouchControl.fingers[3]);
			Input.touches = null;
			Run(1);
			Assert.Null(TouchControl.fingers[0]);
		}
		finally
		{
			Application.platform = RuntimePlatform.WindowsEditor;
		}
	}

	static VideoTexture BuildVideo(bool loop, bool audio)
	{
		GameObject go = new GameObject("Video");
		go.SetActive(false);
		VideoTexture video = go.AddComponent<VideoTexture>();
		// The textures are added out of order; playback goes by name, so f0 shows first.
		foreach (string name in new[] { "f2", "f0", "f1" })
			video.imageList.Add(new Texture2D { name = name });
		// At 4 FPS a frame lasts 0.25 s, two of the 0.125 s steps used by Frames.
		video.FPS = 4;
		video.videoLoop = loop;
		video.videoImage = go.AddComponent<UITexture>();
		video.enableAudio = audio;
		video.audioClip = AudioClip.Create("track", 44100 * 10, 1, 44100, false, false);
		go.SetActive(true);
		return video;
	}

	static string Frame(VideoTexture video)
	{
		return video.videoImage.material.GetTexture("_MainTex").name;
	}

	// Half a frame per step at 4 FPS.
	static List<string> Frames(VideoTexture video, int steps)
	{
		var seen = new List<string>();
		for (int i = 0; i < steps; i++)
		{
			PlayerLoop.Step(0.125f);
			seen.Add(Frame(video));
		}
		return seen;
	}

	[Fact]
	public void VideoTexturePlaysInNameOrderAndStops()
	{
		PlayerPrefs.SetFloat("FXVolume", 0.5f);
		BuildLevel();
		VideoTexture video = BuildVideo(false, true);
		// The first step still shows f0, then f1 for two steps; a non-looping video then stops on
		// f2.
		Assert.Equal(new[] { "f0", "f1", "f1", "f2", "f2", "f2" }, Frames(video, 6));
		AudioSource source = video.GetComponent<AudioSource>();
		Assert.Same(video.audioClip, source.clip);
		// The volume comes from the FXVolume preference of 0.5.
		Assert.Equal(0.5f, source.volume);
		Assert.False(source.isPlaying);
		Run(3);
		Assert.Equal("f2", Frame(video));
	}

	[Fact]
	public void VideoTextureLoopsAfterAHold()
	{
		VideoTexture video = BuildVideo(true, false);
		List<string> seen = Frames(video, 15);
		// With looping, f2 is held for ten steps in all before playback restarts at f0.
		Assert.Equal(new[] { "f0", "f1", "f1", "f2", "f2" }, seen.GetRange(0, 5));
		Assert.All(seen.GetRange(5, 8), f => Assert.Equal("f2", f));
		Assert.Equal(new[] { "f0", "f0" }, seen.GetRange(13, 2));
	}

	[Fact]
	public void VideoTextureAudioFollowsFramesAndPause()
	{
		BuildLevel();
		VideoTexture video = BuildVideo(true, true);
		Frames(video, 3);
		AudioSource source = video.GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		// Three 0.125 s steps are 1.5 frames at 4 FPS, so the audio time is 0.375 s.
		Assert.Equal(1.5f / 4, source.time);

		PlayerLoop.Clear();
		// With the game paused, the clip is still assigned but does not play.
		BuildLevel().isGamePaused = true;
		video = BuildVideo(true, true);
		Frames(video, 1);
		source = video.GetComponent<AudioSource>();
		Assert.Same(video.audioClip, source.clip);
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void UIViewportFollowsCornersOnTheSourceCamera()
	{
		Screen.width = 800;
		Screen.height = 600;
		GameObject main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject tl = new GameObject("TopLeft"), br = new GameObject("BottomRight");
		tl.transform.position = new Vector3(-5, 2.5f, 0);
		br.transform.position = new Vector3(0, -2.5f, 0);
		GameObject go = new GameObject("Viewport");
		go.SetActive(false);
		UIViewport viewport = go.AddComponent<UIViewport>();
		viewport.topLeft = tl.transform;
		viewport.bottomRight = br.transform;
		go.SetActive(true);
		Run(1);
		// With no source camera set, the corners are projected through the camera tagged
		// MainCamera on an 800×600 screen.
		Assert.Equal(new Rect(0.125f, 0.25f, 0.375f, 0.5f), go.camera.rect);
		Assert.Equal(0.5f, go.camera.orthographicSize);

		GameObject other = new GameObject("Other");
		other.AddComponent<Camera>().transform.position = new Vector3(-2.5f, 0, 0);
		viewport.sourceCamera = other.camera;
		Run(1);
		// A source camera 2.5 units to the left moves the rect right by 0.1875 while the size
		// stays the same.
		Assert.Equal(new Rect(0.3125f, 0.25f, 0.375f, 0.5f), go.camera.rect);
	}

	[Fact]
	public void GoSplinePathMakerDropsNodesOnTheGround()
	{
		BuildLevel();
		GameObject path = new GameObject("Path");
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);
		ground.transform.position = new Vector3(0, -1, 0);
		GameObject trigger = new GameObject("Trigger");
		// This box is on the Trigger layer and is not treated as ground, so Node1 above it keeps y
		// 3.
		trigger.layer = LayerMask.NameToLayer("Trigger");
		trigger.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);
		trigger.transform.position = new Vector3(10, -1, 0);
		// The nodes are created out of order; the path follows their names, Node0 to Node2.
		foreach (var n in new[] { new { name = "Node2", x = 20f }, new { name = "Node0", x = 0f }, new { name = "Node1", x = 10f } })
		{
			GameObject node = new GameObject(n.name);
			node.transform.position = new Vector3(n.x, 3, 0);
			node.transform.parent = path.transform;
		}
		GoSplinePathMaker maker = path.AddComponent<GoSplinePathMaker>();
		// Node0 sits above the ground box, whose top is at y 0, so it drops to 0.
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(10, 3, 0), new Vector3(20, 3, 0) }, maker.GetPath().nodes);
		Assert.Equal("Node2", maker.GetLastGO().name);
	}

	[Fact]
	public void BallBounceSquashesAndBouncesBack()
	{
		GameObject ball = new GameObject("Ball");
		ball.AddComponent<MegaModifyObject>();
		MegaStretch stretch = ball.AddComponent<MegaStretch>();
		BallBounce bounce = ball.AddComponent<BallBounce>();
		// Tracks the lowest height, the most negative stretch, and whether the ball was ever
		// squashed while MegaModifyObject was off.
		float lowest = 0, squash = 0;
		bool squashedOff = false;
		for (int i = 0; i < 21; i++)
		{
			PlayerLoop.Step(0.1f);
			lowest = Mathf.Min(lowest, ball.transform.position.y);
			squash = Mathf.Min(squash, stretch.amount);
			squashedOff |= stretch.amount < 0 && !ball.GetComponent<MegaModifyObject>().enabled;
		}
		Assert.Equal(0, lowest);
		// Falling 1 unit at 9.81 onto a spring of 10 sinks the ball about 2.7 radii.
		Assert.InRange(squash, -2.8f, -2.6f);
		Assert.False(squashedOff);
		// After 2.1 s the ball is rising above 0.5, with the stretch back at 0 and the modifier
		// off.
		Assert.True(bounce.vel > 0 && ball.transform.position.y > 0.5f);
		Assert.Equal(0, stretch.amount);
		Assert.False(ball.GetComponent<MegaModifyObject>().enabled);

		GameObject plain = new GameObject("Plain");
		plain.transform.position = new Vector3(0, 5, 0);
		plain.AddComponent<BallBounce>();
		Run(40);
		// A ball with no stretch or modifier component stays where it was placed.
		Assert.Equal(new Vector3(0, 5, 0), plain.transform.position);
	}

	[Fact]
	public void TweenSamplesSwingBackAndForth()
	{
		GameObject mover = new GameObject("Mover");
		mover.AddComponent<MoveSample>();
		GameObject rotator = new GameObject("Rotator");
		rotator.AddComponent<RotateSample>();
		// In 0.125 s steps, the mover leaves 0 by 0.375 s, reaches x 2 at 1.125 s and is back at 0
		// at 2.125 s; the rotator is still at 0 after 0.375 s, reaches 90° at 1.5 s and returns to
		// 0 at 2.5 s.
		Run(3, 0.125f);
		Assert.True(mover.transform.position.x > 0);
		Assert.Equal(Vector3.zero, rotator.transform.eulerAngles);
		Run(6, 0.125f);
		Assert.Equal(2, mover.transform.position.x);
		Run(3, 0.125f);
		Assert.Equal(90, rotator.transform.eulerAngles.x, 3);
		Run(5, 0.125f);
		Assert.Equal(0, mover.transform.position.x);
		Run(3, 0.125f);
		Assert.Equal(0, rotator.transform.eulerAngles.x, 3);
	}

	[Fact]
	public void SampleInfoDrawsAndOpensTheLink()
	{
		Application.lastOpenedURL = null;
		new GameObject("Info").AddComponent<SampleInfo>();
		Run(1);
		// One frame draws three GUI items, the first a label, and the link opens only after the
		// mouse button is pressed.
		Assert.Equal(3, GUILayout.drawn.Count);
		Assert.StartsWith("Label:iTween can spin", GUILayout.drawn[0]);
		Assert.Null(Application.lastOpenedURL);
		Input.SetMouseButton(0, true);
		Run(1);
		Assert.Equal("http://itween.pixelplacement.com", Application.lastOpenedURL);
	}

	[Fact]
	public void PhonemeAnalyzerCompletesOnlyWithAFolder()
	{
		PhonemeAnalyzer with = new GameObject("A").AddComponent<PhonemeAnalyzer>();
		PhonemeAnalyzer without = new GameObject("B").AddComponent<PhonemeAnalyzer>();
		Run(1);
		// A non-empty folder completes one frame later; an empty one never does.
		with.RunAnalysis("Phonemes");
		without.RunAnalysis(string.Empty);
		Assert.False(with.Completed);
		Run(1);
		Assert.True(with.Completed);
		Assert.False(without.Completed);
	}
}

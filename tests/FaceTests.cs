using UnityEngine;
using Xunit;

public class FaceTests : SceneTest
{
	static readonly string[] FaceClips = { "Parpadeo", "MoodHappy", "MoodSad", "MoodAngry", "VisemeA", "VisemeO",
		"VisemeE", "VisemeMBP", "VisemeFV", "VisemeW", "VisemeC" };

	// A character as a level builds it: the model child plays its body clip, the voice is the shipped clip.
	static GameObject Npc(string model, string[] clips, bool speaking)
	{
		GameObject npc = new GameObject("NPC");
		GameObject m = new GameObject(model);
		m.transform.parent = npc.transform;
		Animation anim = m.AddComponent<Animation>();
		anim.clip = Clip(anim, "Idle", 1);
		anim.clip.wrapMode = WrapMode.Loop;
		foreach (string c in clips)
			Clip(anim, c, c == "Parpadeo" ? 0.2f : 1);
		LipSyncer lips = npc.AddComponent<LipSyncer>();
		npc.GetComponent<Entity>().modelObject = m;
		if (speaking)
		{
			lips.sourceSound = npc.AddComponent<AudioSource>();
			lips.sourceSound.playOnAwake = false;
			lips.sourceSound.clip = AudioClip.Create("NPCVoice", 88200, 1, 44100, false, false);
		}
		return npc;
	}

	static AnimationClip Clip(Animation anim, string name, float length)
	{
		AnimationClip c = new AnimationClip();
		c.name = name;
		c.length = length;
		anim.AddClip(c, name);
		return c;
	}

	static AnimationState State(GameObject npc, string clip)
	{
		return npc.GetComponent<Entity>().modelObject.animation[clip];
	}

	static string[] Mouth(GameObject npc)
	{
		return System.Array.FindAll(FaceClips, c => c.StartsWith("Viseme") && State(npc, c).enabled);
	}

	static void RunTo(AudioSource voice, float time)
	{
		while (voice.time < time)
			PlayerLoop.Step(0.05f);
	}

	[Fact]
	public void MoodsFadeOnTheirLayerAndTheFaceBlinks()
	{
		GameObject npc = Npc("NPCModel", FaceClips, true);
		GameObject noData = Npc("Nobody", FaceClips, true);
		GameObject noClips = Npc("NPCModel", new string[0], true);
		FacialSystem face = npc.GetComponent<FacialSystem>();

		Run(1);
		Assert.True(State(npc, "Parpadeo").enabled);
		float blinked = Time.time;

		face.Mood = "happy";
		Run(1);
		Assert.Equal(48, State(npc, "MoodHappy").layer);
		Assert.Equal(0.3f, State(npc, "MoodHappy").weight, 4);
		Run(3);
		Assert.True(State(npc, "MoodHappy").enabled);
		Assert.Equal(1f, State(npc, "MoodHappy").weight);
		face.Mood = string.Empty;
		Run(4);
		Assert.False(State(npc, "MoodHappy").enabled);

		// A mood the model lacks, a model with no data and one without the clips its data names.
		face.Mood = "bored";
		noData.GetComponent<FacialSystem>().Mood = "happy";
		noClips.GetComponent<FacialSystem>().Mood = "happy";
		do
			Run(1);
		while (!State(npc, "Parpadeo").enabled && Time.time < 7);
		Assert.InRange(Time.time - blinked, 3.99f, 6.11f);
		Assert.False(State(noData, "Parpadeo").enabled);
		Assert.Empty(Mouth(noData));
	}

	[Fact]
	public void LipSyncFollowsThePhonemesOfThePlayingVoice()
	{
		GameObject npc = Npc("NPCModel", FaceClips, true);
		GameObject noClips = Npc("NPCModel", new string[0], true);
		Npc("NPCModel", FaceClips, true).GetComponent<AudioSource>().clip = null; // its voice is not set yet
		AudioSource voice = npc.GetComponent<AudioSource>();

		RunTo(voice, 0.3f);
		Assert.Equal(new[] { "VisemeA" }, Mouth(npc));
		Assert.Equal(50, State(npc, "VisemeA").layer);
		Assert.Equal(1f, State(npc, "VisemeA").weight);

		// The pause between the words closes the mouth.
		RunTo(voice, 0.7f);
		Assert.Empty(Mouth(npc));

		RunTo(voice, 1.0f);
		Assert.Equal(new[] { "VisemeO" }, Mouth(npc));
		RunTo(voice, 1.38f);
		Assert.Contains("VisemeMBP", Mouth(npc));

		npc.GetComponent<LipSyncer>().SyncSound(null);
		RunTo(voice, 1.7f);
		Assert.Empty(Mouth(npc));
		Assert.True(voice.isPlaying);
	}

	[Fact]
	public void StateBlenderCrossFades()
	{
		GameObject npc = Npc("NPCModel", FaceClips, false);
		FacialSystem face = npc.GetComponent<FacialSystem>();
		Run(1, 0.05f);

		// Each frame moves a weight by 8 x 0.05 = 0.4.
		face.PlayViseme(new Viseme { clip = "VisemeA", weight = 1 });
		Run(3, 0.05f);
		Assert.Equal(1f, State(npc, "VisemeA").weight);
		// It is held at the viseme's position of 0.6, then the frame plays 0.05 of the clip.
		Assert.Equal(0.65f, State(npc, "VisemeA").normalizedTime, 3);

		// Completes: the new viseme rises to its weight while the old one falls, then is disabled.
		face.PlayViseme(new Viseme { clip = "VisemeO", weight = 0.5f });
		Run(3, 0.05f);
		Assert.Equal(new[] { "VisemeO" }, Mouth(npc));
		Assert.Equal(0.5f, State(npc, "VisemeO").weight);

		// Interrupted: the old viseme is dropped at once, the half-faded one goes on from its weight.
		face.PlayViseme(new Viseme { clip = "VisemeE", weight = 1 });
		Run(1, 0.05f);
		face.PlayViseme(new Viseme { clip = "VisemeMBP", weight = 1 });
		Assert.Equal(new[] { "VisemeE", "VisemeMBP" }, Mouth(npc));
		Assert.Equal(0.4f, State(npc, "VisemeE").weight, 4);
		Run(1, 0.05f);
		Assert.Equal(new[] { "VisemeMBP" }, Mouth(npc));
		Run(2, 0.05f);
		Assert.Equal(1f, State(npc, "VisemeMBP").weight);

		// To nothing: the viseme falls to 0 and is disabled.
		face.PlayViseme(null);
		Run(2, 0.05f);
		Assert.Equal(0.2f, State(npc, "VisemeMBP").weight, 4);
		Run(1, 0.05f);
		Assert.Empty(Mouth(npc));
	}
}

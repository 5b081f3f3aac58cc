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

	protected static void Run(int frames, float deltaTime = 0.1f)
	{
		for (int i = 0; i < frames; i++)
			PlayerLoop.Step(deltaTime);
	}
}

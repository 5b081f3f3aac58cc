/*
 * Tests built on SceneTest cover three areas. The first builds a small scene of cameras and a
 * conversation and checks what CheckManager reports for it. The second writes scratch files under
 * the data path and checks how FindAssets filters and matches them. The third runs the
 * duplicate-entity scan over a mix of active and inactive objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CheckTests : SceneTest
{
	private static GameObject Camera(string name, string tag)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.AddComponent<Camera>();
		return go;
	}

	[Fact]
	public void CheckListReportsTheSceneSortedByLevel()
	{
		// The scene has a MainCamera-tagged camera, a second camera, and a Conversation whose main
		// branch has a cutscene object under it and one empty child branch. With no HUD object,
		// the test expects exactly three findings: the CAM error comes first and points at the
		// main camera.
		GameObject main = Camera("Main Camera", "MainCamera");
		Camera("Extra Camera", "Untagged");
		GameObject conversation = new GameObject("Conversation");
		Conversation conv = conversation.AddComponent<Conversation>();
		GameObject scene = new GameObject("Cutscene");
		scene.transform.parent = conversation.transform;
		conv.MainBranch.cutscene = scene.AddComponent<Cutscene>();
		conv.MainBranch.ChildBranches.Add(new ConversationBranch());

		CheckManager checks = Singleton<CheckManager>.Instance;
		// Six check classes are expected in the manager's list.
		Assert.Equal(6, checks.GetChecksClassList().Count);
		checks.ExecuteCheckList();
		string[] messages = checks.mGlobalStatusError.Select(e => e.GetErrorMsg()).ToArray();
		Assert.Equal(3, messages.Length);
		Assert.StartsWith("Error CAM: ", messages[0]);
		Assert.Same(main, checks.mGlobalStatusError[0].obj);
		Assert.Contains(messages, m => m.StartsWith("Warning HUD: No se encuentra"));
		Assert.Contains(messages, m => m.StartsWith("Warning INT: "));

		// With a HUD object the HUD warning is gone; the list is rebuilt on each run.
		new GameObject("HUD");
		checks.ExecuteCheckList();
		Assert.Equal(new[] { "CAM", "INT" }, checks.mGlobalStatusError.Select(e => e.category).ToArray());
	}

	[Fact]
	public void AssetListsDropMetaAndSceneFilesAndMatchHeaders()
	{
		// The scratch files sit one folder below Resources. The .meta and .unity files must be
		// dropped, and the names come back without folders.
		string scratch = Application.dataPath + "/Resources/Scratch";
		Directory.CreateDirectory(scratch);
		foreach (string file in new[] { "Fader.txt", "Fader.txt.meta", "Level.unity" })
			File.WriteAllText(scratch + "/" + file, "");
		try
		{
			string[] all = FindAssets.GetAllAssets("/Resources");
			Assert.Contains("FadeToBlack.prefab", all);
			Assert.Contains("Fader.txt", all);
			Assert.DoesNotContain(all, n => n.EndsWith(".meta") || n.EndsWith(".unity") || n.Contains("/"));

			string[] clean = FindAssets.GetCleanAssetNames("Fade", "/Resources");
			Assert.Equal(new[] { "FadeToBlack.prefab", "Fader.txt" }, clean.OrderBy(n => n, StringComparer.Ordinal).ToArray());

			// A prefix that includes the scratch folder's full path matches only Fader.txt, once
			// its .meta file is dropped. The bare prefix "Fade" matches nothing.
			Assert.Single(FindAssets.GetFullPathAssetNames(scratch + "/Fade", "/Resources"));
			Assert.Empty(FindAssets.GetFullPathAssetNames("Fade", "/Resources"));
		}
		finally
		{
			// Deleted even when an assertion fails, so the scratch files do not reach later runs.
			Directory.Delete(scratch, true);
		}
	}

	[Fact]
	public void DuplicateScanRunsOverActiveAndInactiveEntities()
	{
		new GameObject("Crate").AddComponent<Entity>();
		new GameObject("Crate").AddComponent<Entity>();
		GameObject hidden = new GameObject("Crate");
		hidden.AddComponent<Entity>();
		// Deactivated after its Entity is added, so the scan sees two active duplicates and one
		// inactive one.
		hidden.SetActive(false);
		// There is no assertion, so the test passes as long as the scan finishes without throwing.
		CheckDuplicateEntities.CheckSceneForDuplicates();
	}
}

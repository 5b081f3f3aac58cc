using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the HUD panels from the prefabs under Resources/HUD/, as children of the "HUD" object,
/// and knows each by the path it was made from.
/// </summary>
public class HUDManager
{
	private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();

	// Gives back the panel made before for the same path.
	public GameObject CreatePanel(string path)
	{
		GameObject panel;
		if (panels.TryGetValue(path, out panel) && panel != null)
			return panel;
		return CreateNewPanel(path);
	}

	public GameObject CreateNewPanel(string path)
	{
		GameObject panel = Object.Instantiate(Resources.Load("HUD/" + path)) as GameObject;
		GameObject hud = GameObject.Find("HUD");
		if (hud != null)
			panel.transform.parent = hud.transform;
		panels[path] = panel;
		return panel;
	}

	public void ShowPanels(List<string> names, bool show)
	{
		foreach (string name in names)
		{
			GameObject panel;
			if (panels.TryGetValue(name, out panel) && panel != null)
				panel.SetActive(show);
		}
	}
}

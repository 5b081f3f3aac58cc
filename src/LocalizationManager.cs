using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entries come from the text asset Resources/Localization/<language>, one "key=value" per line.
/// A key with no entry, or a language with no table, gives the key back.
/// </summary>
public class LocalizationManager
{
	public static string ru_RU = "ru_RU";
	public static string uk_UA = "uk_UA";

	private string language;
	private Dictionary<string, string> entries = new Dictionary<string, string>();

	public string GetLocalizedEntry(string key)
	{
		string current = Global.Instance.gameManager.Localization;
		if (current != language)
			Load(current);
		string entry;
		return entries.TryGetValue(key, out entry) ? entry : key;
	}

	private void Load(string current)
	{
		language = current;
		entries.Clear();
		TextAsset table = Resources.Load("Localization/" + current) as TextAsset;
		if (table == null)
			return;
		foreach (string line in table.text.Split('\n'))
		{
			int split = line.IndexOf('=');
			if (split > 0)
				entries[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
		}
	}
}

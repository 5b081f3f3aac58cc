using UnityEngine;

public class CutsceneSubtitleAction : CutsceneAction
{
	public string text;
	public string entityName = string.Empty;

	public string GetText()
	{
		return text;
	}

	public string GetEntityName()
	{
		return entityName;
	}
}

/*
 * Walks every Conversation in the scene through its branch tree, depth first with child branches
 * before their parent, and passes each branch's option tag and cutscene to CheckCutscene.
 */
using System;
using UnityEngine;

public class CutsceneCheck : SceneCheck
{
	public CutsceneCheck ()
	{
		category = "CUTSCENE";
	}
	
	public override void Check()
	{
		Conversation[] conversations = (Conversation[])GameObject.FindSceneObjectsOfType(typeof(Conversation));
		
		foreach(Conversation conversation in conversations)
		{
			CheckConversationBranch(conversation.name, conversation.MainBranch);
		}
	}
	
	private void CheckConversationBranch(string conversationName, ConversationBranch conversationBranch)
	{
		foreach(ConversationBranch branch in conversationBranch.ChildBranches)
		{
			CheckConversationBranch(conversationName, branch);
		}
		CheckCutscene(conversationName, conversationBranch.OptionTag, conversationBranch.cutscene);
	}
	
	private void CheckCutscene(string conversationName, string branchName, Cutscene cutscene)
	{
	}
	
	/// <summary>
	/// Example: "Assets/Resources/Anim/Walk.FBX" gives "anim/walk". Without the pattern, IndexOf
	/// gives -1, n becomes 9, which is below 10, and the result is empty.
	/// </summary>
	private string GetTargetClipPath(string fullPath)
	{
		string pattern = "resources/";
		int n = fullPath.ToLower().IndexOf(pattern) + pattern.Length;
		if(n < pattern.Length || fullPath.Length < n)
			return string.Empty;
		fullPath = fullPath.Substring(n).ToLower();
		return fullPath.Replace(".fbx", string.Empty);
	}
}

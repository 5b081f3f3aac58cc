/*
 * One node of a conversation tree: an option tag, a cutscene and child branches.
 */
using System.Collections.Generic;

public class ConversationBranch
{
	public string OptionTag = string.Empty;
	public Cutscene cutscene;
	public List<ConversationBranch> ChildBranches = new List<ConversationBranch>();
}

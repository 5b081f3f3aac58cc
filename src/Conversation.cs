using UnityEngine;

public class Conversation : MonoBehaviour
{
	public ConversationBranch MainBranch = new ConversationBranch();
	public bool FailQte { get; set; }
	public bool IsNotCheckpoint { get; set; }
	public bool ShowSkipCinematic { get; set; }
	public bool QteEventStart { get; set; }
	public bool QteEventStop { get; set; }

	public void Run()
	{
	}

	public void ForceEndConversation()
	{
	}
}

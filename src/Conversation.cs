using UnityEngine;

/// <summary>
/// A conversation: a tree of branches, each with a cutscene whose GameObject is a child of this
/// one. Run plays the main branch's cutscene as a cinematic. While QteEventStart is set (by the QTE
/// on screen) the cutscene runs in QTE slow motion; QteEventStop brings it back to speed.
/// </summary>
public class Conversation : MonoBehaviour
{
	public ConversationBranch MainBranch = new ConversationBranch();
	public bool FailQte { get; set; }
	public bool IsNotCheckpoint { get; set; }
	public bool ShowSkipCinematic { get; set; }
	public bool QteEventStart { get; set; }
	public bool QteEventStop { get; set; }

	private Cutscene running;

	public void Run()
	{
		running = MainBranch.cutscene;
		Global.Instance.gameManager.IsInCinematic = true;
		ShowSkipCinematic = false;

		running.endFunction = EndConversation;
		running.StopCutscene();
		running.PlayCutscene(true);
	}

	public void ForceEndConversation()
	{
		running.StopCutscene();
		EndConversation();
	}

	// Gameplay's camera is the view again: the cutscene's shot cameras go off.
	private void EndConversation()
	{
		foreach (GameObject shot in running.GetCameras())
			shot.camera.enabled = false;
		ShowSkipCinematic = false;
		Global.Instance.gameManager.IsInCinematic = false;
	}

	private void Update()
	{
		if (running == null)
			return;
		// StopQTECutscene clears both flags once it is back to speed.
		if (QteEventStop)
			running.StopQTECutscene(this);
		else if (QteEventStart)
			running.StartQTECutscene(this);
	}
}

using UnityEngine;

/// <summary>
/// A tap-tap QTE of a cutscene: the player taps to drive the scene on (Cutscene.state TapOK) or it
/// runs back (TapWrong). The cutscene shows the outcome through the feedback objects.
/// </summary>
public class QTETapTapEvent
{
	public GameObject correctFeedback;
	public GameObject wrongFeedback;

	public void OnShowCorrect()
	{
		Show(true);
	}

	public void OnShowWrong()
	{
		Show(false);
	}

	private void Show(bool correct)
	{
		correctFeedback.SetActive(correct);
		wrongFeedback.SetActive(!correct);
	}
}

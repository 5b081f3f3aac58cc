using UnityEngine;

public class QTETapTapEvent
{
	public void OnShowCorrect()
	{
	}

	public void OnShowWrong()
	{
	}
}

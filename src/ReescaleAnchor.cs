using UnityEngine;

/// <summary>
/// Fits a subtitle panel to its label: the panel grows one line's height for each line of text.
/// Cutscene asks for the fit before it sets the new line, so the fit is made in LateUpdate, on the
/// line that is shown.
/// </summary>
public class ReescaleAnchor : MonoBehaviour
{
	private Vector3 baseScale;
	private bool scaled = false;
	private bool fitPending = false;

	public void UpdateAnchor()
	{
		if (!scaled)
			baseScale = transform.localScale;
		scaled = true;
		fitPending = true;
	}

	void LateUpdate()
	{
		if (!fitPending)
			return;
		fitPending = false;
		string text = transform.Find("Label").GetComponent<UILabel>().text;
		int lines = text.Split('\n').Length;
		transform.localScale = new Vector3(baseScale.x, baseScale.y * lines, baseScale.z);
	}

	public void ResetAnchor()
	{
		if (scaled)
			transform.localScale = baseScale;
		scaled = false;
		fitPending = false;
	}
}

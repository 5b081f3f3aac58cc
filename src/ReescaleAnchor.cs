using UnityEngine;

/// <summary>
/// Fits a subtitle panel to its label: the panel grows one line's height for each line of text.
/// </summary>
public class ReescaleAnchor : MonoBehaviour
{
	private Vector3 baseScale;
	private bool scaled = false;

	public void UpdateAnchor()
	{
		if (!scaled)
			baseScale = transform.localScale;
		scaled = true;
		string text = transform.Find("Label").GetComponent<UILabel>().text;
		int lines = text.Split('\n').Length;
		transform.localScale = new Vector3(baseScale.x, baseScale.y * lines, baseScale.z);
	}

	public void ResetAnchor()
	{
		if (scaled)
			transform.localScale = baseScale;
		scaled = false;
	}
}

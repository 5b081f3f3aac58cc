// Stand-in for the NGUI plug-in: the widgets keep what the game sets on them; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public float alpha = 1.0f;
}

public class UITexture : MonoBehaviour
{
	public Material material = new Material();
}

public class UIAtlas : MonoBehaviour
{
}

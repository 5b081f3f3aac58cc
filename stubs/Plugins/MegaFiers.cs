// Stand-in for the MegaFiers plug-in: the stretch modifier keeps its amount; no mesh is deformed.
using UnityEngine;

public class MegaStretch : MonoBehaviour
{
	public float amount;
}

public class MegaModifyObject : MonoBehaviour
{
}

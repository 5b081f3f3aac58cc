/*
 * A component that holds only a GUI toggle, which is on by default.
 */
using UnityEngine;

public class MoveCameraThroughPursuitAction : MonoBehaviour
{
	public bool ShowGUI = true;
}

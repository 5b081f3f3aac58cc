/*
 * Holds whether navigation is at the start state or in gameplay, set from a single flag.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour 
{
	public enum NAVIGATION_STATE
	{
		START = 0,
		GAMEPLAY = 1
	};

	public NAVIGATION_STATE NavigationState;

	public void setNavigationState(bool isGameplay)
	{
		if(isGameplay)
		{
			NavigationState = NAVIGATION_STATE.GAMEPLAY;
		}
		else
		{
			NavigationState = NAVIGATION_STATE.START;
		}
	}
}

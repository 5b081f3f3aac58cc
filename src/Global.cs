/*
 * Gives callers one shared access point to scene components. Instance builds a Global whose
 * constructor looks up the GameParams, GameManager, TouchControl, CombatManager and
 * CinematicMovement in the loaded scene. It rebuilds whenever its cached gameParams reads as null,
 * so references are fetched again after that component goes away.
 */
using System;

public class Global
{
	private static volatile Global instance = null;
	private static object syncRoot = new Object();
    public static float crossFadeTime = 0.2f;
	
	public GameParams gameParams;
	public GameManager gameManager;
	public TouchControl touchControl;
	public CombatManager combatManager;
	public CinematicMovement cinematicMovement;
	
	public static string LoadedScene;
	public Global() 
	{
		gameParams = (GameParams) UnityEngine.Object.FindObjectOfType(typeof(GameParams));
		gameManager = (GameManager) UnityEngine.Object.FindObjectOfType(typeof(GameManager));
		touchControl = (TouchControl) UnityEngine.Object.FindObjectOfType(typeof(TouchControl));
		combatManager= (CombatManager) UnityEngine.Object.FindObjectOfType(typeof(CombatManager));
		cinematicMovement= (CinematicMovement) UnityEngine.Object.FindObjectOfType(typeof(CinematicMovement));
		
	}

	public static Global Instance
	{
		get 
		{
			if (instance == null || instance.gameParams == null)
			{
				lock (syncRoot)
				{
					// The test is repeated inside the lock so that threads racing past the first
					// check build only one Global.
					if (instance == null || instance.gameParams == null) 
						instance = new Global();
				}
			}
			
			return instance;
		}
	}
	
	public static void SetDefaultCrossFadeTime()
	{
		crossFadeTime = 0.2f;
	}
}

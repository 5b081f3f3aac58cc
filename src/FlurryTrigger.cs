/*
 * Tags analytics events with the current chapter. StartScene maps the loaded scene name to a level
 * code prefix and a LevelID, then LevelStarted logs a start event and opens a timed event. The
 * static helpers, which UI and gameplay code can call without an instance, prefix each event name
 * with that shared static state. They log nothing while levelID is None. The session is ended when
 * this component is destroyed.
 */
using UnityEngine;

public class FlurryTrigger : MonoBehaviour
{
	public enum LevelID {None, MainMenu, IntroRusLab, S1E1_S01_cheyenne2012, S1E1_S02_cheyenne2001, S1E1_S03_temple2001_arrival, S1E1_S041_slaveVillage2001_exploration, S1E1_S042_slaveVillage2001_exploration, S1E1_S043_slaveVillage2001_exploration,
	S1E1_S05_slaveVillage2001_escape, S1E1_S06_temple2001_escape, S1E1_S07_cheyenne2001_briefing2, S1E1_Credits};
	private string sceneName;
	
	/// <summary>
	/// Static so that every static helper reads whichever scene StartScene mapped most recently;
	/// the single value is shared by all instances.
	/// </summary>
	public static LevelID levelID = LevelID.None;	
	
	private float currentTimeInScene;

   	public static string levelCode;
		
	// Use this for initialization
	void Start () {

		StartScene();	
	}	
    
	/// <summary>
	/// Unity calls this after a new scene loads, so the static level state is remapped for that
	/// scene as well as at Start.
	/// </summary>
	void OnLevelWasLoaded()
	{
		StartScene();	
	}
	
	
	void OnDestroy()
	{	
		EndScene();
	}
	
	void StartScene()
	{
		sceneName=Global.LoadedScene;
		switch (sceneName)
		{
		case "RealMainMenu":
			levelCode="MM_";
			levelID=LevelID.MainMenu;
			break;
		case "S1E1_Intro_RusLab":
			levelCode="Intro_";			
			levelID=LevelID.IntroRusLab;
			break;
		case "S1E1_S01_cheyenne2012":		
			levelCode="Chapter_1_";	
			levelID=LevelID.S1E1_S01_cheyenne2012;
			break;
		case "S1E1_S02_cheyenne2001":
			levelCode="Chapter_2_";	
			levelID=LevelID.S1E1_S02_cheyenne2001;
			break;
		case "S1E1_S03_temple2001_arrival":
			levelCode="Chapter_3_";		
			levelID=LevelID.S1E1_S03_temple2001_arrival;
			break;
		case "S1E1_S04.1_slaveVillage2001_exploration":
			levelCode="Chapter_4_1_";		
			levelID=LevelID.S1E1_S041_slaveVillage2001_exploration;
			break;
		case "S1E1_S04.2_slaveVillage2001_exploration":
			levelCode="Chapter_4_2_";	
			levelID=LevelID.S1E1_S042_slaveVillage2001_exploration;
			break;
		case "S1E1_S04.3_slaveVillage2001_exploration":
			levelCode="Chapter_4_3_";	
			levelID=LevelID.S1E1_S043_slaveVillage2001_exploration;
			break;
		case "S1E1_S05_slaveVillage2001_escape":
			levelCode="Chapter_5_";	
			levelID=LevelID.S1E1_S05_slaveVillage2001_escape;
			break;
		case "S1E1_S06_temple2001_escape":
			levelCode="Chapter_6_";		
			levelID=LevelID.S1E1_S06_temple2001_escape;
			break;
		case "S1E1_S07_cheyenne2001_briefing2":
			levelCode="Chapter_7_";
			levelID=LevelID.S1E1_S07_cheyenne2001_briefing2;
			break;
		case "S1E1_Credits":
			levelCode="Credits_";
			levelID=LevelID.S1E1_Credits;
			break;
		// An unknown scene keeps the previous levelCode, but levelID None makes every helper skip
		// logging, so the stale prefix is never sent.
		default:
			levelID=LevelID.None;
			break;
		}
		
     	// Must run after the switch, because LevelStarted reads the levelID and levelCode that
     	// were just set.
     	LevelStarted();
	}
	
	public void EndScene()
	{
        sceneName=Global.LoadedScene;
		
		// Runs from OnDestroy; sceneName is refreshed here but is not used for the call.
		FlurryAndroid.onEndSession();
	}
	
	public static void EndChapter()
	{
		// only send events in a known scene
		if (levelID!=LevelID.None)
		{
			// levelCode already ends in an underscore, so in chapter 1 this sends "Chapter_1__End"
			// and closes "Chapter_1__Timer", the timed event opened by LevelStarted.
			FlurryAndroid.logEvent(levelCode+"_End", false);
			FlurryAndroid.endTimedEvent(levelCode+"_Timer");
		}
	}

	public static void LevelStarted()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
		{
			FlurryAndroid.logEvent(levelCode+"_Started", false);
			// Passing true starts a timed event, which stays open until EndChapter ends it under
			// the same name.
			FlurryAndroid.logEvent(levelCode+"_Timer", true);
		}
	}
	
	public static void MMEpisode1Press()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		FlurryAndroid.logEvent("MMEpisode1Press", false);
		
		// A progress of 100 or more counts as finished and 0 as never played. Values from 1 to 99
		// log only the plain press event.
		int progress = Singleton<LoadSaveDataManager>.Instance.GetChapterProgress(0, 0);
		if (progress >= 100)
			FlurryAndroid.logEvent("MMEpisode1PressAfterFinished", false);
		else if (progress == 0)
			FlurryAndroid.logEvent("MMEpisode1PressBeforePlay", false);
	}
	
	public static void MMEpisode2Press()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		FlurryAndroid.logEvent("MMEpisode2Press", false);
		
		int progress = Singleton<LoadSaveDataManager>.Instance.GetChapterProgress(0, 0);
		if (progress >= 100)
			FlurryAndroid.logEvent("MMEpisode2PressAfterFinished", false);
		else if (progress == 0)
			FlurryAndroid.logEvent("MMEpisode2PressBeforePlay", false);
	}
	
	public static void MMEpisode3Press()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		FlurryAndroid.logEvent("MMEpisode3Press", false);
		
		int progress = Singleton<LoadSaveDataManager>.Instance.GetChapterProgress(0, 0);
		if (progress >= 100)
			FlurryAndroid.logEvent("MMEpisode3PressAfterFinished", false);
		else if (progress == 0)
			FlurryAndroid.logEvent("MMEpisode3PressBeforePlay", false);
	}
	
	public static void MMHistoryPress()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		FlurryAndroid.logEvent("MMHistoryPress", false);

	}
	public static void SkipCinematicButton()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
		{
          FlurryAndroid.logEvent(levelCode+"_Skip", false);
		}
	}
	
	public static void PickAmmo()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
		{
          FlurryAndroid.logEvent(levelCode+"_PickAmmo", false);
		}
	}
	
	public static void PickGrenade()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
		{
          FlurryAndroid.logEvent(levelCode+"_PickGrenade", false);
		}
	}
	
	public static void WeaponP90Press()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
		{
          FlurryAndroid.logEvent(levelCode+"_WeaponP90Press", false);
		}
	}
	
	public static void WeaponMP5Press()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
		{
         FlurryAndroid.logEvent(levelCode+"_WeaponMP5Press", false);
		}
	}
	
	public static void WeaponGunPress()
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
		{
         FlurryAndroid.logEvent(levelCode+"_WeaponGunPress", false);
		}
	}
	
	/// <summary>
	/// The name becomes prefix, underscore, then eventName, so eventName "Boss" in chapter 3 gives
	/// "Chapter_3__Boss". With timer true the event stays open until EndTimedFlurryEvent is called
	/// with the same eventName while the same scene is mapped.
	/// </summary>
	public static void GenericFlurryEvent(string eventName, bool timer)
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
			FlurryAndroid.logEvent(levelCode + "_" + eventName, timer);
	}
	
	/// <summary>
	/// Builds the same name as GenericFlurryEvent, so a timed event can only be closed while
	/// levelCode still matches the one it was opened under.
	/// </summary>
	public static void EndTimedFlurryEvent (string eventName)
	{
		// only send events in a known scene
		if (levelID==LevelID.None)
			return;
		
		if (levelID!=LevelID.None)
			FlurryAndroid.endTimedEvent(levelCode + "_" + eventName);
	}
}

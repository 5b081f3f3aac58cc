// Stand-in for the Flurry Android analytics bridge: each call is logged with Debug.Log, nothing is sent.
using UnityEngine;

public class FlurryAndroid
{
	public static void logEvent(string eventName, bool isTimed)
	{
		Debug.Log("Flurry logEvent: " + eventName + (isTimed ? " (timed)" : ""));
	}

	public static void endTimedEvent(string eventName)
	{
		Debug.Log("Flurry endTimedEvent: " + eventName);
	}

	public static void onEndSession()
	{
		Debug.Log("Flurry onEndSession");
	}
}

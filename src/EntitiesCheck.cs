/*
 * Reports under category ENT, and its Check adds no entries.
 */
using UnityEngine;

public class EntitiesCheck : SceneCheck
{
	public EntitiesCheck()
	{
		category = "ENT";
	}
	
	public override void Check()
	{
	}
}

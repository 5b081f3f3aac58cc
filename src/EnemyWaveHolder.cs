/*
 * A ScriptableObject asset that holds a scene name and its list of enemy waves. GetEnemyWaveHolder
 * stores the list reference it is given.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaveHolder : ScriptableObject
{
	public string SceneName = string.Empty;
	public List<EnemyWave> content;
	
	public EnemyWaveHolder()
	{
	}
	
	public void GetEnemyWaveHolder(List<EnemyWave> content)
	{
		this.content = content;
	}
}

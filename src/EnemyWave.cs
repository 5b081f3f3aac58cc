/*
 * Serializable data for one enemy wave: its timing range, wave number, enemy type, spawn and
 * hiding point names, and flags.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyWave
{
	public bool InfiniteEnemy;
	public int TimingMin;
	public int TimingMax;
	public int WaveNumber = 1;
	public string EnemyType = string.Empty;
	public bool WaveInitial = true;
	public string SpawnPoint = string.Empty;
	public string HidingPoint = string.Empty;
	public bool RunState = true;
	public float GrenadeYDirection = 2f;
}

using System;
using UnityEngine;

public class WaveContainer : MonoBehaviour
{
	public CombatPlayerCover playerCover;
	/// <summary>
	/// This is typed as UnityEngine.Object, so the inspector accepts any asset here.
	/// </summary>
	public UnityEngine.Object wave;
	
	public WaveContainer()
	{
	}
	
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
	}
}

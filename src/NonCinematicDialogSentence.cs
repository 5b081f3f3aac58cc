using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class NonCinematicDialogSentence : ScriptableObject 
{
	public AnimationClip attachedAnimation;
	public AudioSource attachedSound;
	public bool loopSound = false;
	/// <summary>
	/// When both distances are 0, volume is not faded and the subtitle is always fully opaque.
	/// </summary>
	public float audioMinDistance = 0;//Distancia usada para bajar el volumen de los sonidos cuando haya varios personajes
	public float audioMaxDistance = 0;//Distancia usada para bajar el volumen de los sonidos cuando haya varios personajes
	/// <summary>
	/// Time in seconds that the line stays shown; it is also added to the gap before the next line.
	/// </summary>
	public float timeStay = 3f;//Tiempo que estara la frase despues de completar el linea y antes de pasar a la siguiente
	public string text = string.Empty;
}

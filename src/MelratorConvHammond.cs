/*
 * When a collider enters this trigger, it shows two dialogue lines on objetoTexto's
 * MelratorGUITexT, two seconds apart.
 */
using UnityEngine;
using System.Collections;

public class MelratorConvHammond : MonoBehaviour {
	
	public GameObject objetoTexto;
	
	MelratorGUITexT textScript;
	
	void OnTriggerEnter()
	{
		textScript = objetoTexto.GetComponent<MelratorGUITexT>();	
		StartCoroutine("LanzaConv");
	}
	
	IEnumerator LanzaConv()
	{
		StartCoroutine(textScript.LanzarTexto("Hammond: Dirijase a la sala del Stargate", 2f));
		// This waits as long as the first line is shown before starting the second.
		yield return new WaitForSeconds(2);
		StartCoroutine(textScript.LanzarTexto("Hammond: sus compañeros le esperan alli", 4f));
	
	}
	
}

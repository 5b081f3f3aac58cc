/*
 * On trigger entry, shows the same two timed dialogue lines as MelratorConvHammond on
 * objetoTexto's MelratorGUITexT. The second line starts after two seconds.
 */
using UnityEngine;
using System.Collections;

public class PelnorixConversacionPoblado : MonoBehaviour {
	
	public GameObject objetoTexto;
	private MelratorGUITexT textScript;
	
	void OnTriggerEnter()
	{
		textScript = objetoTexto.GetComponent<MelratorGUITexT>();	
		StartCoroutine("LanzaConv");
	}
	
	IEnumerator LanzaConv()
	{
		StartCoroutine(textScript.LanzarTexto("Hammond: Dirijase a la sala del Stargate", 2f));
		yield return new WaitForSeconds(2);
		StartCoroutine(textScript.LanzarTexto("Hammond: sus compañeros le esperan alli", 4f));
	}
	
}

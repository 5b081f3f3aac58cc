/*
 * A coroutine that shows text in black on this object's GUIText for a given number of seconds,
 * then clears it.
 */
using UnityEngine;
using System.Collections;

public class MelratorGUITexT : MonoBehaviour {
	
	public MelratorGUITexT()
	{
	}

	public IEnumerator LanzarTexto(string nuevoTexto, float tiempo)
	{
		guiText.font.material.color = Color.black;
		guiText.text = nuevoTexto;
		Debug.Log("Texto = " + nuevoTexto + "; Tiempo = " + tiempo);
		yield return new WaitForSeconds(tiempo);
		guiText.text = "";
	}
}

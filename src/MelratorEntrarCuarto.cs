/*
 * On trigger entry, activates puerta, then destroys itself so it fires once.
 */
using UnityEngine;

public class MelratorEntrarCuarto : MonoBehaviour {
	
	public GameObject puerta;
	
	void OnTriggerEnter()
	{		
		puerta.active = true;
		Destroy(gameObject);
	}
}

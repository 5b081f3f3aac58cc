using UnityEngine;

/// <summary>
/// This component has no behaviour; Start and Update are empty, so attaching it changes nothing at
/// runtime.
/// </summary>
public class MelratorCerrarPuerta : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

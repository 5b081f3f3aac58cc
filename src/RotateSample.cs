using UnityEngine;

/// <summary>
/// Starts an endless iTween ping-pong rotation by a quarter turn about x.
/// </summary>
public class RotateSample : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		iTween.RotateBy( gameObject, iTween.Hash( "x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4 ) );
	}
}

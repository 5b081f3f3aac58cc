using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
	// The player walking in makes this the camera manager's last trigger.
	void OnTriggerEnter(Collider collider)
	{
		if (Global.Instance.gameParams.Player.collider == collider)
			Global.Instance.gameManager.CameraManager.LastTrigger = this;
	}
}

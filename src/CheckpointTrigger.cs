using UnityEngine;

using System.Collections;

/// <summary>
/// This script will check for the triggers inside the Level when the Player collides one
/// Checkpoints are used to save levels progress when the default checkpoint script is added.
/// </summary>
public class CheckpointTrigger : MonoBehaviour
{			
	// Player Control
	private GameObject currentPlayer;


	// Use this for initialization
	void Start ()
	{
		// Do this action at first in order to set properly the Player parameters when changing scene or entering the game
		currentPlayer = Global.Instance.gameParams.activePlayer;
	}


	// This function gets called when some gameObject collides with its environment
	void OnTriggerEnter( Collider collider )
	{	
		// If the collider that is colliding is the Player Controller -> Do something
		if (currentPlayer.collider == collider)
		{	
			// Set the current checkpoint with the position and quaternion rotation of that checkpoint.
			Global.Instance.gameManager.currentCheckpointTrigger = this.transform.name;

			// Receivers on this GameObject get an ArrayList of [collider, trigger name] in that
			// order. DontRequireReceiver means no error is raised when nothing handles the
			// message.
			ArrayList listCollider = new ArrayList();
			listCollider.Add(collider);
			listCollider.Add(this.transform.name);
			gameObject.SendMessage("OnTriggerEnterCheckpoint", listCollider, SendMessageOptions.DontRequireReceiver);
			
			// Save the checkpoint progress, then the Checkpoint trigger disables itself so it won't fire again.
			Singleton<LoadSaveDataManager>.Instance.SaveProfileCheckpointInformation(-1);
			// The checkpoint name is stored and saved first; disabling the box then keeps a later
			// entry from saving again.
			this.transform.GetComponent<BoxCollider>().enabled = false;
		}
	}		
	

	
	void OnTriggerExit( Collider collider )
	{			
		// If the collider is the Player Controller -> Do something
		if (currentPlayer.collider == collider)
		{	
			ArrayList listCollider = new ArrayList();
			listCollider.Add(collider);
			listCollider.Add(this.transform.name);
			gameObject.SendMessage("OnTriggerExitCheckpoint", listCollider, SendMessageOptions.DontRequireReceiver);		
		}
	}

	/// <summary>
	/// Called every physics step while the player stays inside, sending a fresh list each time.
	/// </summary>
	void OnTriggerStay( Collider collider )
	{
		if (currentPlayer.collider == collider)
		{	
			ArrayList listCollider = new ArrayList();
			listCollider.Add(collider);
			listCollider.Add(this.transform.name);
			gameObject.SendMessage("OnTriggerStayCheckpoint", listCollider, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Update()
	{	
		// Refreshed every frame so a change of active player is picked up.
		if (this.enabled)
			currentPlayer = Global.Instance.gameParams.activePlayer;	
	}

	// Draw the trigger collider
	void OnDrawGizmos()
	{					
		Gizmos.color = Color.cyan;
        // Drawing in local space lets the box center and size be used as they are.
        Gizmos.matrix = transform.localToWorldMatrix;
        BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
        if (boxCollider!=null)
		    Gizmos.DrawWireCube(boxCollider.center, boxCollider.size);
	}
}

using UnityEngine;


/// <summary>
/// This script shows the point of interest button while the Player is inside the trigger.
/// </summary>
public class PointOfInterestTrigger : MonoBehaviour 
{			
	public Transform pointOfInteresetDummy;
	public Transform pointOfInterestCameraDummy;	
	public int dialogID;
	
	// Player Control
	private GameObject currentPlayer;
	
	private GameObject pointOfInterestButton;
	
	bool isInCinematic = false;  
	
	public int minimunFOV = 20;	
	public float waitTime = 3.0f;		
	
	void Start()
	{
		// Do this action at first in order to set properly the Player parameters when changing scene or entering the game
		currentPlayer = Global.Instance.gameParams.activePlayer;
		// One button shared by every trigger, so the trigger entered last sets its target.
		pointOfInterestButton = Global.Instance.gameParams.PointOfInterestButton;			
	}


	// This function gets called when some gameObject collides with its environment
	void OnTriggerEnter( Collider collider )
	{			
		// If the collider that is colliding is the Player Controller -> Do something
		if (currentPlayer.collider == collider && !isInCinematic && pointOfInterestButton != null)
		{	
			pointOfInterestButton.gameObject.SetActive(true);
			if (pointOfInterestCameraDummy == null) {
				// Without a camera dummy, the overload without a camera position is used.
				pointOfInterestButton.GetComponent<PointOfInterestButton>().SetPointOfInterest(this,this.pointOfInteresetDummy.position, dialogID, minimunFOV, waitTime);
			} else {
				pointOfInterestButton.GetComponent<PointOfInterestButton>().SetPointOfInterest(this,this.pointOfInteresetDummy.position, pointOfInterestCameraDummy.position, dialogID, minimunFOV, waitTime);				
			}				
		}
	}		
	

	
	void OnTriggerExit( Collider collider )
	{			
		// If the collider is the Player Controller -> hide the button
		if (currentPlayer.collider == collider && pointOfInterestButton != null)
		{					
			// Hides the button on exit even during a cinematic.
			pointOfInterestButton.gameObject.SetActive(false);			
		}
	}

	void Update()
	{			
		if (this.enabled)
			currentPlayer = Global.Instance.gameParams.activePlayer;
		
		// The shared button is hidden when a cinematic is detected, so it doesn't stay on screen
		// over it.
		if (Global.Instance.gameManager.IsInCinematic && !isInCinematic) {
			isInCinematic = true;
			if (pointOfInterestButton != null) {
				pointOfInterestButton.gameObject.SetActive(false);
			}
		} else if (!Global.Instance.gameManager.IsInCinematic) {
			isInCinematic = false;
		}
			
	}

	// Draw the trigger collider
	void OnDrawGizmos()
	{					
		Gizmos.color = Color.magenta;
        Gizmos.matrix = transform.localToWorldMatrix;
        BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
        if (boxCollider!=null)
		    Gizmos.DrawWireCube(boxCollider.center, boxCollider.size);
	}
	
	/// <summary>
	/// A disabled trigger gets no exit event, so the shared button is hidden here to avoid leaving
	/// it shown.
	/// </summary>
	void OnDisable(){
		if (pointOfInterestButton != null) {
			pointOfInterestButton.gameObject.SetActive(false);
		}
	}
	
}

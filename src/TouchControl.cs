using UnityEngine;



/************************************************/
/****       TOUCH AND FINGERS CONTROL        ****/
/************************************************/

/// For some reason, Unity Native class "Touch" is read-only... so I did my own "Touch" class and work with those classes.	
public class TouchMouse
{
	/// <summary>
	/// Screen pixels; positionViewport is the same point divided by the screen size, so it runs
	/// 0..1 across the screen.
	/// </summary>
	public Vector2 position; 
	public Vector2 positionViewport; 
	public Vector2 deltaPosition; 
	public float deltaTime; 	
	public int tapCount; 
	public TouchPhase phase;
	
	/// <summary>
	/// Set only on the Began frame or mouse down, and kept while the entry is reused, so later
	/// frames can measure how far the finger went.
	/// </summary>
	public Vector2 startPosition;
	public Vector2 startPositionViewport;
}

public class TouchControl : MonoBehaviour
{
	// Max number of touching fingers
	public const int k_NUM_FINGERS = 100; 
	
	// move threshold for touch and mouse events
	private const int k_MOVEPIXELS = 10; 
	
	// Saves the mouse and fingers positions
	public static TouchMouse[] fingers ; 
	

	// Number of touches detected on the screen this frame.
	public static int nFingers = 0;   
 
	
	// Initializes fingers[] to k_NUM_FINGERS (100).
	void Start()
	{					
		// Touch entries are indexed directly by fingerId, so every fingerId must be below
		// k_NUM_FINGERS.
		fingers = new TouchMouse[k_NUM_FINGERS];	
	}

	// Called each frame for checking if the screen is being touched.
	void Update() {
		
		// Recounted from zero every frame; no count carries over.
		nFingers = 0;
		
		// Check wheter we are in Android or IOS where we control the Touch inputs. 
		// Only accessing Input.touches will trigger initialization of the Input system and may have an affect on iPhone/iPad performance (but meh, speed is ok)
		if (Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer ){
			
			// mask holds one bit for every finger detected this frame.
			int mask = 0;
			
			// We get the touchs (clicks) and we save them in TouchMouse class.
			foreach(Touch touch in Input.touches) // let's check the clicks we are detecting
			{
				// Mark the finger we have detected in the mask.
				mask |= 1 << touch.fingerId;

			    // The entry is reused while the finger stays down, which keeps the start position
			    // recorded on Began.
			    if(fingers[touch.fingerId] == null) // Create the entry if it doesn't exist yet
				{
					TouchMouse f = new TouchMouse();					
					fingers[touch.fingerId] = f;		// Save the structure "TouchMouse" in finger place [] (the same as finger.fingerId)
				}
				
				fingers[touch.fingerId].position = touch.position;
				fingers[touch.fingerId].positionViewport = ScreenCoordsToViewport(fingers[touch.fingerId].position);
				// Touch deltas are doubled, so a reported 5 px move reads as 10; the mouse path
				// stores the raw pixel difference.
				fingers[touch.fingerId].deltaPosition = touch.deltaPosition*2.0f;
				fingers[touch.fingerId].deltaTime = touch.deltaTime;
				fingers[touch.fingerId].tapCount = touch.tapCount;
				fingers[touch.fingerId].phase = touch.phase;
				nFingers += 1;  // Count this finger.
				
				if (touch.phase == TouchPhase.Moved)
				{
					// Measured in viewport units, not k_MOVEPIXELS: on a 1000 px wide screen 0.04
					// is 40 px. A touch that drifts back near its start reads Stationary again.
					if (Vector2.Distance(fingers[touch.fingerId].startPositionViewport, fingers[touch.fingerId].positionViewport) <= 0.04f)
						fingers[touch.fingerId].phase = TouchPhase.Stationary;
				}
				
				// Runs after the Moved check; a Began touch is never Moved, so the order does not
				// matter for this frame.
				if (touch.phase == TouchPhase.Began)

				{ 
					fingers[touch.fingerId].startPosition = touch.position;
					fingers[touch.fingerId].startPositionViewport = ScreenCoordsToViewport(fingers[touch.fingerId].startPosition);
				}
			
			}
			// An Ended touch still appears in Input.touches on its last frame, so its entry is
			// cleared on the following frame.
			for(int i=0; i<k_NUM_FINGERS; i++)
			{
				if((mask & (1 << i) ) == 0 && fingers[i] != null)
				{
					// Fingers no longer touching the screen are removed.
					fingers[i] = null;
				}
			}
		}
		else // we are in the Web or Editor Player. We do a device with Mouse control to test the app for a device with Touch control.
		// This is only for testing the app in a Mouse device and having a functional development.
		{
			// Counts one finger even with the button up; the last else branch sets it back to
			// zero.
			nFingers++; 
			if (Input.GetMouseButtonDown(0)) // left click detected
			{	

				TouchMouse m = new TouchMouse();
				m.position = Input.mousePosition;
				m.positionViewport = ScreenCoordsToViewport(m.position);
				m.deltaPosition = new Vector2(0,0);
				m.deltaTime = 0.0f;
				m.tapCount = 0;					
				m.phase = TouchPhase.Began;	
				m.startPosition = m.position;
				m.startPositionViewport = ScreenCoordsToViewport(m.startPosition);

			 
				// The mouse always uses slot 0, matching the first touch on a device.
				fingers[0] = m; // we indicate that we are using the finger[0] (equivalent to the default finger detected when you click/touch the screen)
			}
			// What happen in the middle of the mouse/finger. Here you still moving your mouse
			else if (Input.GetMouseButton(0)) 
			{	
				// Relies on slot 0 having been filled by the button-down frame.
				fingers[0].deltaPosition = (Vector2) Input.mousePosition - fingers[0].position;
				fingers[0].position = Input.mousePosition;
				fingers[0].positionViewport = ScreenCoordsToViewport(fingers[0].position);;
								
				// Moved is sticky for the mouse: once past the threshold it stays Moved, even if
				// the cursor returns to the start.
				if (fingers[0].phase == TouchPhase.Moved){
					// Once the finger has moved beyond the threshold it stays in the Moved state.
				}
				
				else // the mouse/finger has not yet moved far enough
				{					
					fingers[0].phase = TouchPhase.Stationary;
					if (Vector2.Distance(fingers[0].startPosition, fingers[0].position) > k_MOVEPIXELS) // the finger must move more than k_MOVEPIXELS (10 pixels) before it counts as moving.
					{
						fingers[0].phase = TouchPhase.Moved;
					}

				}
			}
			// Actualizes the mouse and finger state to Ended, if we are touching the screen
			else if (fingers[0] != null && fingers[0].phase != TouchPhase.Ended){
				// Reports Ended for exactly one frame; the next frame clears the slot.
				fingers[0].phase = TouchPhase.Ended;  // we are not doing anything with the Finger, it's just indicating the state of the finger/mouse					
			}										
			else
			{
				nFingers = 0;
				fingers[0] = null;   
			}				
		}
	}

	// Not used in this project for the methods, but keep side this method to set personalized normal Rotation.
	Vector2 PositionToNormalPosition(Vector2 posViewport){
		return posViewport; 
	}
	
	/// <summary>
	/// Example: (540, 960) on a 1080x1920 screen gives (0.5, 0.5).
	/// </summary>
	public static Vector2 ScreenCoordsToViewport(Vector2 screenCoords) {
		return new Vector2(screenCoords.x / Screen.width,
		                   screenCoords.y / Screen.height);
	}
}

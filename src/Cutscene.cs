using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class Cutscene : MonoBehaviour
{
	private const char STYLETOKEN = '%';
	private const string ICONTOKEN = "#icon#";

  	public float duration = 5.0f;		// set automatically
  	// Start time
  	public float inPoint = 0.0f;
  	public float outPoint = 5.0f;

  	private bool resetState = false; // Do we reset back to our initial state, or stay where we are?

  	public GUISkin skin;

  	public CutsceneState state = CutsceneState.Stopped; // Current state.

  	public bool showSubtitle = true;

  	[HideInInspector]
  	public AnimationClip masterClip = null;

  	// Important that this name stays consistent, as it's used to stop/start the cutscene.
  	// As well as being a convenient way of jumping to a given point in time.

  	// Navigation points defined by the input file
  	public Dictionary<float, Transform> dictNavigationPoint = new Dictionary<float, Transform>();

  	// Navigation points used dynamically
  	public List<Transform> navigationPoint = new List<Transform>();

  	// Character culling when a cutscene takes place
	public bool charactersCullingType = true;

	//Cinematic specifics
	public bool manualOutPoint = false;
	public bool qteCorrect = false;
	public bool qteInfinite = false;
	public bool fixedSubtitle = false;
	public bool saveInitialState = false;
	public bool noSkippable = false;
	public bool uncutQte = false;
	public bool maintainCamera = false;
	public bool cinematicMode = false;
	public bool noReturnGameplay = false;
	public bool followingMiniGame = false;
	public bool endOfLevel = false;
	public bool isCinematic = false;
	public QTETapTapEvent taptapEvent = null;
	
	private bool skipCutscene = false;
	
	private bool dontStop = false;
	private GameObject cinematicDialogGUI = null;

  
  	//Relative cutscene positioning
	public Vector3 relativePosition = Vector3.zero;
	public Vector3 relativeRotation = Vector3.zero;
  
  	[SerializeField]
  	// Never edit variable externally, it is purely for serialization
  	private List<CutsceneGroup> groups = new List<CutsceneGroup>();	//Groups are what drive the timelines and tracks
  
  	private List<CutsceneAction> playingClipActions = new List<CutsceneAction>(); // List of playing clips

  	private bool canExit = true;
  	private string content = string.Empty;
  	private string lastContent = string.Empty;
  	private bool currentStateSubtitles = true;
  	private bool lastStateSubtitles = true;

  	private bool stopCutscene = false;

  	//QTE Animation-SLOWMOTION
  	private float deltaStopMotion = 1;

  	public CutsceneStart startFunction { get; set; }
  
  	public CutscenePause pauseFunction { get; set; }
  
  	public CutsceneEnd endFunction { get; set; }
  
  	public bool Loop
  	{
  		get
  		{
  			return animation.wrapMode == WrapMode.Loop;
  		}
  		set
  		{
  			animation.wrapMode = value ? WrapMode.Loop : WrapMode.Once;
  		}
  	}

  	public float playhead
  	{
  		get
  		{
  			// The playhead is the time of the master clip. It requires SetupMasterAnimationClip to
  			// have run.
  			return animation["master"].time;
  		}
  	}
  	
  	// Create a new cutscene from scratch, in such a way that unity is happy.
  	public static GameObject CreateCutscene()
  	{	//Cutscene template
  		GameObject csGO = new GameObject("NewCutscene");
  
  		csGO.AddComponent("Cutscene");
  
  		Cutscene cs = csGO.GetComponent<Cutscene>();
  
  		//Camera
  		CutsceneGroup cameraGroup = cs.AddGroup();
  		cameraGroup.name = "Camera";
  		cameraGroup.AddTrack(CutsceneTrackType.Camera);
  
  		//Text
  		CutsceneGroup subtitlesGroup = cs.AddGroup();
  		subtitlesGroup.name = "Subtitles";
  		subtitlesGroup.AddTrack(CutsceneTrackType.Text);
  
  		//Sound
  		CutsceneGroup soundGroup = cs.AddGroup();
  		soundGroup.name = "Sound";
  		soundGroup.AddTrack(CutsceneTrackType.Sound);
  
  		//Event
  		CutsceneGroup eventGroup = cs.AddGroup();
  		eventGroup.name = "Events";
  		eventGroup.AddTrack(CutsceneTrackType.Event);
  
  		//QTE
  		CutsceneGroup quickTimeEventGroup = cs.AddGroup();
  		quickTimeEventGroup.name = "QTE";
  		quickTimeEventGroup.AddTrack(CutsceneTrackType.QTE);
  
  		return csGO;
  	}
  
  	private void Start()
  	{
  		Repair();
  		state = CutsceneState.Stopped;
  		SetupMasterAnimationClip();
  	}
  
  	public void Repair()
  	{	//Removes null groups
  		for (int i = 0; i < groups.Count; i++) 
  		{
  			CutsceneGroup g = groups[i];
  				
  			if (g == null) 	
  			{  
  				// i-- balances the removal so the element that moves into slot i is still checked.
  				groups.Remove(g);
  				i--;
  			}
  		}
  	}
  
  	private StateContainer initialState;
  	
  	// Store the state of all cutscene elements
  	private void StoreState()
  	{  // Store the state of all referenced elements.
  		initialState = new StateContainer();
  
  		// Find all cameras that we need to store.
  		Camera camera = Global.Instance.gameManager.CameraManager.GetCurrentCamera();
  		if(camera != null)
  		{ 
  			initialState.AddTarget(camera.gameObject)
  				.AddMainCamera()
  					.AddTransform();
  		}
  		
  		GameObject[] cameras = GetCameras();
  		foreach (GameObject target in cameras)
  		{  
  			initialState.AddTarget(target)
  				.AddTransform();
  		}
  
  		// Find all characters that we need to store.
  		GameObject[] characters = GetCharacters();
  		foreach (GameObject target in characters)
  		{  
  			initialState.AddTarget(target)
  				.AddTransform();
  
  			initialState.AddTarget(target)
  				.AddAnimation();
  
  			initialState.AddTarget(target)
  				.AddSpecialStates();
  		}
  		
  		initialState.SaveState();
  	}
  
  	// Store the state of all cutscene elements
  	private void StoreInitialStateCameras()
  	{  // Store the state of all referenced elements.
  		
  		// Find all cameras that we need to store.
  		Camera camera = Global.Instance.gameManager.CameraManager.GetCurrentCamera();
  		if( Global.Instance.gameManager.CameraManager != null && camera != null)
  		{ 
  			initialState.AddTarget(camera.gameObject)
  				.AddMainCamera()
  					.AddTransform();
  		}
  		
  		GameObject[] cameras = GetCameras();
  		for (int i = 0; i < cameras.Length; i++)
  		{  
  			initialState.AddTarget(cameras[i])
  				.AddTransform();
  			// Only the main branch's cutscene promotes its first camera to the tagged main camera.
  			if(transform.parent.gameObject.GetComponent<Conversation>().MainBranch.cutscene == this 
  				&& cameras[i] == firstCamera.gameObject)
  			{
  				cameras[i].gameObject.SetActive(true);
  				cameras[i].GetComponent<Camera>().enabled = true;
  				cameras[i].GetComponent<Camera>().tag = "MainCamera";
  			}
  		}
  	}
  	
  	// Store initial state of known cutscene assets (cameras, animations, etc...)
  	private void StoreInitialState()
  	{  // Store the state of all referenced elements.
  		initialState = new StateContainer();
  		
  		// Find all characters that we need to store.
  		GameObject[] characters = GetCharacters();
  		foreach (GameObject target in characters)
  		{  
  			initialState.AddTarget(target)
  				.AddTransform();
  
  			initialState.AddTarget(target)
  				.AddAnimation();
  			
  			initialState.AddTarget(target)
  				.AddSpecialStates();
  		}
  		
  		initialState.SaveState();
  	}
  	
  	
  	// Returns all the cameras known by this cutscene
  	public GameObject[] GetCameras()
  	{
  		List<GameObject> cameraList = new List<GameObject>();
  		
  		foreach (CutsceneGroup g in groups)
  		{
  			if(CutsceneGroup.IsCameraGroup(g))
  			{
  				foreach(CutsceneAction action in g.GetTrack(0).GetActionsInInterval(0, duration))
  				{  
  					CutsceneCameraAction camAction = action as CutsceneCameraAction;
  					if (camAction != null && camAction.TargetCamera != null && 
  						!cameraList.Contains(camAction.TargetCamera.gameObject))
  					{ 
  						cameraList.Add(camAction.TargetCamera.gameObject);
  					}
  				}
  			}
  		}
  		
  		return cameraList.ToArray();
  	}
  	
  	// Returns all the characters known by this cutscene
  	public GameObject[] GetCharacters()
  	{
  		List<GameObject> characterList = new List<GameObject>();
  		
  		foreach (CutsceneGroup g in groups)
  		{
  			if(CutsceneGroup.IsCharGroup(g))
  			{
  				characterList.Add(g.Target);
  			}
  		}
  		
  		return characterList.ToArray();
  	}
  	
  	// Returns the navigation point of the given character
  	public Transform GetNavigationPoint(GameObject character)
  	{
  		Transform t = null;
  		
  		foreach (CutsceneGroup g in groups)
	  	{
	  		if(CutsceneGroup.IsCharGroup(g) && g.Target == character)
	  		{
	  			CinematicMovement cm = g.Target.GetComponent<CinematicMovement>();
	  			if(cm != null)
	  			{
	  				// Always returns the last dynamic navigation point, whichever character
	  				// matched. If navigationPoint is empty, this throws.
	  				t = navigationPoint[navigationPoint.Count-1];
	  			}
	  		}
	  	}
  		
  		return t;
  	}

  	public CutsceneSubtitleAction currentSubtitleAction = null;
  	public void ResetInitialState()
  	{
  		Debug.Log("ResetInitialState currentSubtitleAction null");
  		currentSubtitleAction = null;
  		
  		if (initialState != null && saveInitialState)
  		{
  			// Restores the saved state only when saveInitialState is set. skipCutscene tells the
  			// restore whether it comes from a skip.
  			initialState.RestoreState(skipCutscene);
  		}
  	}

  	private void SceneStart()
  	{
  		if (startFunction != null)
  		{  // If we have a given start function, call it.
  			startFunction();
  		}

  		canExit = true;
  	}

  	// Called when cutscene finishes playing
  	private void SceneFinish()
  	{
  		// Stop runs before the end callback, so the callback sees a stopped cutscene. Looping then
  		// restarts from a stopped state.
  		StopCutscene();

  		if (endFunction != null)
  		{ 
  			// If we have a given end function, call it.
  			endFunction();
  		}

  		// Loop to start if looping
  		if (animation.wrapMode == WrapMode.Loop)
  		{
  			PlayCutscene(true);
  		}

  		// After a failed QTE the conversation is run again and the flag is cleared, so the rerun
  		// is not repeated.
  		if(transform.parent.gameObject.GetComponent<Conversation>().FailQte 
  			&& transform.parent.gameObject.GetComponent<Conversation>().IsNotCheckpoint)
		{
			Conversation conv = transform.parent.gameObject.GetComponent<Conversation>();
			if(conv)
			{
				conv.Run();
			}
			transform.parent.gameObject.GetComponent<Conversation>().FailQte = false;
		}
  	}

  	// Set up base animation clip
  	private void SetupMasterAnimationClip()
  	{
  		// Create a new animation clip with a blank state - it is just for syncing an overall length.
  		masterClip = new AnimationClip();
  
  		// Create a start and stop event.
  		AnimationEvent startEvent = new AnimationEvent();
  		startEvent.time = inPoint;
  		startEvent.functionName = "SceneStart";
  
  		AnimationEvent finishEvent = new AnimationEvent();
  		finishEvent.time = outPoint;
  		finishEvent.functionName = "SceneFinish";
  
  		// Add our start/stop events
  		masterClip.AddEvent(startEvent);
  		masterClip.AddEvent(finishEvent);
  
  		AddTrackEvents();
  
  		// Add the clip to the animation.
  		animation.AddClip(masterClip, "master");
  
  		// Set the time to 0.0, because we want it to be playable.
  		animation["master"].time = inPoint;
  	}
  	
  	// Add track events
  	private void AddTrackEvents()
  	{
  		foreach (CutsceneGroup g in groups)
  		{
  			for (int tn = 0; tn < g.GetTrackCount(); tn++)
  			{
  				CutsceneTrack track = g.GetTrack(tn);
  
  				// Create events from all the actions
  				foreach (CutsceneAction action in track.GetActionsInInterval(0, duration)) 
  				{  // If required, find the assets for this action.
  					if (action == null)
  					{
  						continue;
  					}
  					
  					AnimationEvent actionEvent = new AnimationEvent();
  					actionEvent.time = action.StartSecond;
  					actionEvent.functionName = "PlayAction";
  					actionEvent.objectReferenceParameter = action;
  
  					masterClip.AddEvent(actionEvent);
  				}
  			}
  		}
  	}
  
  	private void PlayAction(CutsceneAction a)
  	{
  		if ( a == null) return;
  		
  		a.Play();
  
  		if (a.DurationSeconds > 0)
  		{ 
  			// If this thing has a duration, remember it so that we can stop it later.
  			StartCoroutine(StopAction(a, a.DurationSeconds));
  
  			// Guards against the same action being added twice when it is replayed after a time
  			// jump.
  			if (!playingClipActions.Contains(a))
  			{  // Store that we are playing this clip
  				playingClipActions.Add(a);
  			}
  		}
  		
  		CutsceneCameraAction camera = a as CutsceneCameraAction;
  		// The first camera action after PlayCutscene is stored as the first camera. LateUpdate
  		// then records the camera state and activates it as the main camera.
  		if(startScene && camera && camera.TargetCamera != null)
  		{	// Store camera 
  			firstCamera = camera.TargetCamera;
  			updateCameras = true;
  			startScene = false;
  			stopCutscene = false;
  		}
  	}
  
  	private Camera firstCamera = null;
  	private bool updateCameras = false;
  
  	// Event function to stop playing a clip
  	private IEnumerator StopAction(CutsceneAction a, float time)
  	{
  		// Text, particle, lip-sync, sound and mood actions always stop when their time runs out.
  		// Other types only wait out their time, and only if the scene is skippable or a tap-tap
  		// event is active.
  		if (a.Type == CutsceneActionType.ConversationText || a.Type == CutsceneActionType.Text || a.Type == CutsceneActionType.LaunchParticle
  			|| a.Type == CutsceneActionType.LipSync || a.Type == CutsceneActionType.PlaySound || a.Type == CutsceneActionType.MoodChange)
  		{
  			// Wait until after the action's 'duration' has expired.
  			yield return new WaitForSeconds(time);
  
  			if (playingClipActions.Contains(a))
  			{
  				a.Stop();
  				playingClipActions.Remove(a);
  			}
  		}
  		else
  		{
  			// Wait until after the action's 'duration' has expired.
  			if (taptapEvent != null || (taptapEvent == null && (!noSkippable)))
  			{
  				yield return new WaitForSeconds(time);
  				
  				// Camera animations are never stopped here, so the last camera shot keeps its
  				// pose.
  				if (a.Type != CutsceneActionType.CameraAnim && stopCutscene)
  				{
  					a.Stop();
  				}
  				if (playingClipActions.Contains(a))
  				{
  					playingClipActions.Remove(a);
  				}
  			}
  		}
  	}
  
  	public CutsceneGroup AddGroup()
  	{
  		CutsceneGroup cg = (CutsceneGroup)ScriptableObject.CreateInstance(typeof(CutsceneGroup));
  		cg.Owner = this;
  		groups.Add(cg);
  		return cg;
  	}
  	
  	public CutsceneGroup AddGroup(int index)
  	{
  		CutsceneGroup cg = (CutsceneGroup)ScriptableObject.CreateInstance(typeof(CutsceneGroup));
  		cg.Owner = this;
  		// An index past the end appends instead of throwing.
  		if (index >= groups.Count)  
  		{
  			groups.Add(cg);
  		}
  		else 
  		{
  			groups.Insert(index, cg);
  		}
  		return cg;
  	}
  
  	// Get/Set/Delete Groups, so as to avoid direct access of the groups array.
  	public CutsceneGroup GetGroup(int index)
  	{ 
  		if (index >= 0 && index < groups.Count) 
  		{
  			return groups[index];
  		}
  		else
  		{
  			return null;
  		}
  	}
  
  	public int GetNumGroups()
  	{
  		return groups.Count;
  	}
  
  	public void RemoveGroup(CutsceneGroup g)
  	{
  		if (groups.Contains(g))
  		{
  			groups.Remove(g);
  			// Dispose runs before DestroyImmediate, so the group can still release its tracks.
  			g.Dispose();
  			DestroyImmediate(g);
  		}
  	}
  
  	public void Update()
  	{
  		// The stop request is handled here in the next Update because StopCutscene can be called
  		// from inside animation events.
  		if (stopCutscene)
  		{
  			// Sound, lip-sync and mood always stop. Other actions that SetTime marked dontStop
  			// keep running across the jump.
  			foreach (CutsceneAction a in playingClipActions)
  			{

  				if (a.Type == CutsceneActionType.LipSync || a.Type == CutsceneActionType.PlaySound || a.Type == CutsceneActionType.MoodChange)
  				{
  					a.Stop();
  				}
  				else
  				{	if (!a.dontStop)
  						a.Stop();
  				}
  			}
  
  			playingClipActions.Clear();	// Clear our currently playing action
  			stopCutscene = false;
  			currentSubtitleAction = null;
  			lastContent = string.Empty;
  		}
  
  		//QTE TAPTAP-------------------------------
  		if (state == CutsceneState.Playing && taptapEvent != null)		// Taptap and Zaptap events
  		{	
  			// A playhead under 0.1 means a reverse tap-tap has rewound to the start, which counts
  			// as a failed QTE.
  			if (playhead < 0.1f)
  			{	// WRONG: Shows wrong
  				ResumeClips();
  				taptapEvent.OnShowWrong();
  			}
  			else
			{
				// Past the end of the next QTE counts as success. The event is cleared so the
				// correct feedback fires only once.
				float timeQTEEnd = GetTimeQTEEnd(playhead);
				if (playhead > timeQTEEnd)
				{	//CORRECT: Shows correct
					ResumeClips();
	  				state = CutsceneState.Playing;
	  				taptapEvent.OnShowCorrect();
	  				taptapEvent = null;
				}
			}
  		}
  		//-------------------------------------------

  		if (state == CutsceneState.Playing || state == CutsceneState.Qte)
  		{	// Wait to see if we should skip the cutscene.
  
  			// If !noSkippable, the scene will skip
  			if (!noSkippable && !Global.Instance.gameParams.isGamePaused)
  			{  
  				for (int i=0; i<TouchControl.fingers.Length; i++)
  				{
  					if(TouchControl.fingers[i]==null)
  						continue;
  					
  					// Mouse-button skips
  					if (TouchControl.fingers[i].phase == TouchPhase.Began)
  					{
  						Ray r = Global.Instance.gameParams.camera2D.ScreenPointToRay( TouchControl.fingers[i].position );		// 2D and 3D input
  						RaycastHit hit;
  						// Only the HUD layer is tested, within 50 units. A touch over the HUD is
  						// left to the HUD and does not skip.
  						var mask = 1 << GameParams.hudLayer;
  
  						if(!Physics.Raycast(r.origin, r.direction, out hit, GameParams.k_RAYCASTMAXDIST, mask))
  						{	// If cursor is not over the HUD
  							Conversation conv = transform.parent.gameObject.GetComponent<Conversation>();
  
  							// A conversation with no child branches offers the skip prompt instead
  							// of jumping ahead.
  							if (conv.MainBranch.ChildBranches.Count == 0)
  							{
  								conv.ShowSkipCinematic = true;
  							}
  							else
  							{	// Find the next subtitle, and jump to it.
  								// Returns -1 when no later subtitle exists. In that case the scene
  								// is jumped to outPoint and finished.
  								float nextSubtitle = GetTimeNextDialog(playhead);
  								// skipCutscene and dontStop apply only for the duration of this
  								// jump and are cleared right after it.
  								skipCutscene = true;
  								dontStop = true;
  								if (nextSubtitle != -1)
  								{  // If true, we can find an upcoming subtitle.
  									if(nextSubtitle > outPoint)
  									{
  										nextSubtitle = outPoint;
  									}
  									SetTime(nextSubtitle);
  									
  									cinematicDialogGUI = Global.Instance.gameParams.CinematicDialogPanel;
  									UILabel lbl = cinematicDialogGUI.transform.Find("Label").GetComponent<UILabel>();
  									lbl.text = String.Empty;
  
  									cinematicDialogGUI.GetComponent<ReescaleAnchor>().ResetAnchor();
  								}
  								else if (this != null)
  								{  // Otherwise, finish the scene!
  									SetTime(outPoint);
  									
  									// canExit is reset by SceneStart, so the level is forced to
  									// end at most once per playthrough.
  									if (endOfLevel && canExit)
  									{
  										ForceEndOfLevel();
  										canExit = false;
  									}
  									
  									SceneFinish();
  								}
  								skipCutscene = false;
  								dontStop = false;
  							}
  						}
  					}
  				}
  			}
  		}
  		
  		if (qteInfinite)
  		{
  			// Looks back 0.1 seconds from the playhead, then lands 0.1 seconds after the QTE
  			// start. This restarts the most recent QTE, capped at outPoint, and the flag is
  			// cleared so it happens only once.
  			float timeQTE = GetTimeQTE(playhead - 0.1f);
  			if (timeQTE != -1)
  			{
  				if(timeQTE > outPoint)
  				{
  					timeQTE = outPoint;
  				}
  				SetTime(timeQTE + 0.1f);
  			}
  			qteInfinite = false;
  		}
  	}
  	
  	private void ForceEndOfLevel()
  	{
  		transform.parent.gameObject.GetComponent<Conversation>().ForceEndConversation();
  	}
  	
  	public void LateUpdate()
  	{
  		if (stopCutscene && Global.Instance.gameParams.pauseEndCutscenes)
  		{
  			Debug.Break(); // For diagnosis
  		}
  		if(updateCameras)
  		{
  			StoreInitialStateCameras();
  			updateCameras = false;
  			startScene = false;
  		}
  	}
  	
  	//Function to call when the skipCutscene button is pressed
  	public void OnSkipCutscene()
  	{
  		if (this != null)
  		{  // Unapply subtitles.
  			foreach (CutsceneGroup g in groups)
  			{
  				for (int tn = 0; tn < g.GetTrackCount(); tn++)
  				{
  					CutsceneAction[] actions = g.GetTrack(tn).GetActionsInInterval(0, duration);
  
  					bool applyAction = true;
  
  					// Apply each action in sequence
  					foreach (CutsceneAction action in actions)
  					{
  						// With noReturnGameplay, this track stops applying actions from its first
  						// animation action onward. Actions before it are still applied.
  						if(noReturnGameplay && applyAction)
  						{
  							CutsceneAnimAction anim = action as CutsceneAnimAction;
  							if(anim)
  							{
  								applyAction = false;
  							}
  						}
  						
  						if(applyAction)
  						{
  							// Applying each action at full duration shows the scene's end state at
  							// once before finishing.
  							action.Apply(duration);
  						}
  					}
  				}
  			}
  
  			SceneFinish();
  		}
  	}
  
  	private void OnGUI()
  	{
  		if (state == CutsceneState.Playing)
  		{
  			// Display current subtitles
  			if (currentSubtitleAction != null)
  			{
  				var currentSubText = currentSubtitleAction.GetText();
  				
  				if(currentSubText != null)
  				{
  					content = string.Empty;
  					
  					if(currentSubtitleAction.GetEntityName() != string.Empty) {
  						var entityStr = "<" + GetStringColor(currentSubtitleAction.GetEntityName()) + ">";
  						var entityName = Singleton<LocalizationManager>.Instance.GetLocalizedEntry(currentSubtitleAction.GetEntityName());

  						if (entityName == "Tealc" && Global.Instance.gameManager.Localization == LocalizationManager.ru_RU)
							entityName = "Тил'к";
						else if (entityName == "Tealc" && Global.Instance.gameManager.Localization == LocalizationManager.uk_UA)
							entityName = "Тіл'к";
						else if (entityName == "Tealc")
							entityName = "Teal'c";

						else if(entityName == "Oneill" && Global.Instance.gameManager.Localization == LocalizationManager.ru_RU)
							entityName = "О'Нилл";
						else if(entityName == "Oneill" && Global.Instance.gameManager.Localization == LocalizationManager.uk_UA)
							entityName = "О'Нілл";
						else if(entityName == "Oneill")
							entityName = "O'Neill";

						else if(entityName == "Daniel" && Global.Instance.gameManager.Localization == LocalizationManager.ru_RU)
							entityName = "Дэниел";
						else if(entityName == "Daniel" && Global.Instance.gameManager.Localization == LocalizationManager.uk_UA)
							entityName = "Деніел";
						else if(entityName == "Daniel")
							entityName = "Daniel";

						else if(entityName == "Carter" && Global.Instance.gameManager.Localization == LocalizationManager.ru_RU)
							entityName = "Картер";
						else if(entityName == "Carter" && Global.Instance.gameManager.Localization == LocalizationManager.uk_UA)
							entityName = "Картер";
						else if(entityName == "Carter")
							entityName = "Carter";

						else if (entityName == "Hammond" && Global.Instance.gameManager.Localization == LocalizationManager.ru_RU)
							entityName = "Хэммонд";
						else if (entityName == "Hammond" && Global.Instance.gameManager.Localization == LocalizationManager.uk_UA)
							entityName = "Хеммонд";
						else if (entityName == "Hammond")
							entityName = "Hammond";

						else if (entityName == "Sekhmet" && Global.Instance.gameManager.Localization == LocalizationManager.ru_RU)
							entityName = "Сехмет";
						else if (entityName == "Sekhmet" && Global.Instance.gameManager.Localization == LocalizationManager.uk_UA)
							entityName = "Сехмет";
						else if (entityName == "Sekhmet")
							entityName = "Sekhmet";

						else if (entityName == "Harriman" && Global.Instance.gameManager.Localization == LocalizationManager.ru_RU)
							entityName = "Харриман";
						else if (entityName == "Harriman" && Global.Instance.gameManager.Localization == LocalizationManager.uk_UA)
							entityName = "Харріман";
						else if (entityName == "Harriman")
							entityName ="Harriman";

						else if (entityName == "Jaffa" && Global.Instance.gameManager.Localization == LocalizationManager.ru_RU)
							entityName = "Джаффа";
						else if (entityName == "Jaffa" && Global.Instance.gameManager.Localization == LocalizationManager.uk_UA)
							entityName = "Джаффа";
						else if (entityName == "Jaffa")
							entityName = "Jaffa";

  						content = entityStr + entityName + ": <->";
  					}
  					
  					content +=  currentSubText;
  					// Only the color tag opens with '<', so the anchor update runs once per tag.
  					// Resizing happens only when the text or the subtitle setting changes.
  					if(content != string.Empty)
  					{
  						cinematicDialogGUI = Global.Instance.gameParams.CinematicDialogPanel;
  						UILabel lbl = cinematicDialogGUI.transform.Find("Label").GetComponent<UILabel>();
  						
  						this.lastStateSubtitles = currentStateSubtitles;
  						this.currentStateSubtitles = Singleton<LoadSaveDataManager>.Instance.LoadSubtitles();
  						
  						// Caching the last text keeps OnGUI from rewriting the label on every GUI
  						// event.
  						if (lastContent != content || currentStateSubtitles != lastStateSubtitles)
  						{
  							for (int i = 0; i < content.Length; i++) 
  							{
  								if(content[i] == '<' && cinematicDialogGUI.GetComponent<ReescaleAnchor>()!= null)
  								{	// Subtitle resize
  									cinematicDialogGUI.GetComponent<ReescaleAnchor>().UpdateAnchor();	//Resize subtitle size
  								}
  							}
  							
  							lastContent = content;
  							lbl.text = content;
  							
  							if(currentStateSubtitles)
  							{	// Activation of the Cinematic Subtitle Canvas
  								cinematicDialogGUI.gameObject.SetActive(true);
  							}
  							else
  							{	// Deactivation of the Cinematic Subtitle Canvas
  								cinematicDialogGUI.gameObject.SetActive(false);
  							}
  						}
  					}
  				}
  				else
  				{	//Deactivation of the Cinematic Subtitle Canvas
  					if (cinematicDialogGUI != null)
  					{
  						cinematicDialogGUI.GetComponent<ReescaleAnchor>().ResetAnchor();
  						cinematicDialogGUI.gameObject.SetActive(false);
  					}
  				}
  			}
  			else if (cinematicDialogGUI != null)
  			{	//Deactivation of the Cinematic Subtitle Canvas
  				cinematicDialogGUI.GetComponent<ReescaleAnchor>().ResetAnchor();
  				cinematicDialogGUI.gameObject.SetActive(false);
  			}
  		}
  
  		switch (state)
  		{
  			case CutsceneState.Stopped:
  			{	// Hide everything.
  				break;
  			}
  			case CutsceneState.TapOK:
  			{	// QTE SLOWMOTION																									//QTE
  				foreach (CutsceneAction a in playingClipActions)
  				{
  					if (a.GetType() == typeof(CutsceneAnimAction))
  						a.SetSpeed(0.1f);
  				}
  				
  				animation["master"].speed = 0.4f;
  				state = CutsceneState.Playing;
  				break;
  			}
  			case CutsceneState.TapWrong:
  			{	// QTE SLOWMOTION SPEED BACK																						//QTE
  				foreach (CutsceneAction a in playingClipActions)
  				{
  					if (a.GetType() == typeof(CutsceneAnimAction))
  						a.SetSpeed(-0.1f);
  				}
  				
  				animation["master"].speed = -0.4f;
  				state = CutsceneState.Playing;
  				break;
  			}
  			case CutsceneState.Paused:
  			{	// We are currently paused. Wait for our user to unpause us.
  				// While paused, any mouse press resumes playback and restarts the stop timers.
  				if (Event.current.rawType == EventType.MouseDown)
  				{
  					animation["master"].speed = 1.0f;
  					ResumeClips();
  					ResumeSubtitles();
  					state = CutsceneState.Playing;
  				}
  				
  				break;
  			}
  		}
  	}
  	
  	public void StartQTECutscene(Conversation conv)
  	{	// QTE SLOWMOTION																											//QTE
  		// Each call lowers the slow-motion factor by half a second per second, kept between 0.5
  		// and 1.0. Example: 1.0 becomes about 0.99 after a 0.02 second frame.
  		deltaStopMotion = Mathf.Clamp(deltaStopMotion - Time.deltaTime*0.5f, 0.5f, 1.0f);
  		
  		if(!uncutQte)
  		{
  			foreach (CutsceneAction a in playingClipActions)
  			{
  				a.StartQTE(deltaStopMotion);
  			}
  		}
  		state = CutsceneState.Qte;
  	}
  	
  	public void StopQTECutscene(Conversation conv)
  	{	// QTE SLOWMOTION																											//QTE
  		if(state == CutsceneState.Qte)
  		{
  			deltaStopMotion = 1.0f;
  			
  			if(!uncutQte)
  			{
  				foreach (CutsceneAction a in playingClipActions)
  				{
  					a.StopQTE(deltaStopMotion);
  				}
  			}
  			
  			// This always holds because the factor was just reset to 1.0, so stopping a QTE always
  			// resumes normal playback.
  			if(deltaStopMotion >= 1)
  			{
  				animation["master"].speed = 1.0f;
  				ResumeClips();
  				ResumeSubtitles();
  				state = CutsceneState.Playing;
  				conv.QteEventStart = false;
  				conv.QteEventStop = false;
  			}
  		}
  	}
  	
  	bool startScene = false;
  
  	//Play the current cutscene where it last left off
  	public void PlayCutscene(bool resetState)
  	{
  		startScene = false;
  		skipCutscene = false;
  		dontStop = false;
  		// Starting from Stopped captures the characters' state and plays the master clip from
  		// inPoint. Resuming keeps the current playhead.
  		if (state == CutsceneState.Stopped)
  		{	// If we were stopped, let's start.
  			StoreInitialState();
  			animation.Play("master");
  			startScene = true;
  			updateCameras = false;
  			stopCutscene = false;
  		}
  		else if (state == CutsceneState.Paused)
  		{	// If we were paused, resume again.
  			animation["master"].speed = 1.0f;
  			ResumeClips();
  			ResumeSubtitles();
  		}
  
  		this.resetState = resetState;
  		state = CutsceneState.Playing;
  	}
  	
  	// Sets the time playhead for the cutscene, forcing a skip forwards and backwards within the timeline
  	public void PlayFromTime(float time)
  	{
  		SetTime(time);
  		PlayCutscene(resetState);
  	}
  
  	// Get/Set the current playhead position
  	public void SetTime(float time)
  	{
  		bool firstTime = false;
  		// SetTime can be called before any playback. The full state, cameras included, is captured
  		// once here so it can be restored later.
  		if (initialState == null)
  		{  // Store the state of all referenced elements.
  			StoreState();
  			firstTime = true;
  		}
  		
  		// Pause animation.
  		if (!dontStop)
  		{
  			StopCutscene();
  	    
  			// Ohh, rather spooky when the player pressed skipCutscene!
  			if (!resetState)
  			{
  				ResetInitialState();
  			}
  		}
  		
  		// On the first call the state has just been captured, so the actions are not replayed and
  		// the playhead is not moved. Negative times also skip this block.
  		if (!firstTime && time >= 0)
  		{  // Cutscene playback hasn't started yet, so we can just apply states directly.
  			// The set playhead location.
  			animation["master"].time = time;
  			
  			// Check for positioning actions, and apply these separately from the framework (to achieve instantaneous repositioning).
  			foreach (CutsceneGroup g in groups)
  			{
  				if(CutsceneGroup.IsCharGroup(g))
  				{
  					Entity entityChar = g.Target.GetComponent<Entity>();
  					
  					if(entityChar != null && entityChar.UseDefaultAnimation() && g.playingAnim != null && !g.playingAnim.IsMaintainAnimation)
  					{	// Controller entity specific idle animation
	  					if(entityChar.GetComponent<Controller>() != null)
	  					{
	  						entityChar.PlayIdle(false);
	  					}
	  					else
	  					{	// Default hard-coded pos
	  						ApplyDefaultAnimation(entityChar.modelObject.animation, entityChar.defaultAnimation);
	  					}
	  				}
  				}

  				for (int tn = 0; tn < g.GetTrackCount(); tn++)
  				{
  					bool lastActionPlaying = false;
  					CutsceneAction[] actions = g.GetTrack(tn).GetActionsInInterval(0, time);
  					
  					// Apply each action in sequence
  					foreach (CutsceneAction action in actions)
  					{
  						action.Apply(time);

  						// If we're the last action in this set and we're have some duration, add us to
  						// the list of currently playing actions.
  						if (action == actions[actions.Length - 1] && action.DurationSeconds > 0.0f 
  							&& action.StartSecond <= time && action.StartSecond + action.DurationSeconds >= time)
  						{
  							playingClipActions.Add(action);
  							lastActionPlaying = true;
  							action.dontStop = true;
  						}
  					}

  					// Avoid wrong positioning by simulating the last right animation of all previous actions
  					if (!lastActionPlaying && actions.Length > 0)
  					{
  						if(( actions[actions.Length-1].GetType() == typeof(CutsceneAnimAction))
  							|| ( actions[actions.Length-1].GetType() == typeof(CutsceneMoodAction)))
  						{
  							// Samples the last anim or mood action 0.1 seconds before its end, so
  							// the character holds that action's final pose. Example: start 2,
  							// duration 3 gives a sample at 4.9.
  							float sampleTime = actions[actions.Length-1].StartSecond + actions[actions.Length-1].DurationSeconds -0.1f;
	  						actions[actions.Length-1].Apply(sampleTime);
	  						playingClipActions.Add(actions[actions.Length-1]);
	  					}
  					}
  				}
  			}
  		}

  		// Pause clips.
  		animation["master"].speed = 0.0f;
  		// Playing at speed 0 applies the new playhead and leaves the cutscene paused on that frame
  		// until it is resumed.
  		animation.Play("master");
  		
  		state = CutsceneState.Paused;
  	}
  	
  	
  	private void ApplyDefaultAnimation(Animation anim, AnimationClip ac)
  	{
  		// The clip is sampled at its full length before it plays, so the idle pose is set in the
  		// same frame with no blend from the cutscene pose.
  		anim.clip=null;
  		anim.playAutomatically=false;
  		ac.wrapMode = WrapMode.Loop;
  		anim[ac.name].time = ac.length;
  		anim.Sample();
  		anim[ac.name].speed = 1;
  		anim.clip=null;
  		anim.Play(ac.name);
  		anim.Sample();

  	}
  
  	// Resume all clips that we were playing from a 'Smart pause' point
  	private void ResumeClips()
  	{
  		foreach (CutsceneAction a in playingClipActions)
  		{
  			a.Resume();
  			// Remaining time is measured from the current playhead, so a clip resumed halfway
  			// stops on its original end second. Example: StartSecond 4, DurationSeconds 3 and
  			// playhead 5.5 give a wait of 1.5 seconds.
  			StartCoroutine(StopAction(a, a.StartSecond + a.DurationSeconds - this.playhead));
  		}
  
  		var hud = Global.Instance.gameManager.HUDManager;
  		var panelList = new List<String>();

  		panelList.Add(string.Empty);
  		hud.ShowPanels(panelList, false);
  	}
  
  	// Resume only subtitles when PausesCinematic=false
  	private void ResumeSubtitles()
  	{
  		if (currentSubtitleAction != null)
  		{  // Otherwise it isn't needed
  			CutsceneAction a = currentSubtitleAction;
  			// Restarts the stop timer that StopAllCoroutines cleared on pause, again counting from
  			// the current playhead to the subtitle's end second.
  			StartCoroutine(StopAction(a, (a.StartSecond + a.DurationSeconds) - this.playhead));
  		}
  	}
  	
  	public void StopCutscene()
  	{	// Check if the current cutscene is already stopped
  		// Repeated calls do nothing, and pending StopAction coroutines are cancelled so no late
  		// Stop reaches the reset scene.
  		if (state != CutsceneState.Stopped)
  		{
  			StopAllCoroutines();	// Stop all running coroutines
  			state = CutsceneState.Stopped;
  
  			if (cinematicDialogGUI != null)
  			{
  				cinematicDialogGUI.GetComponent<ReescaleAnchor>().ResetAnchor();
  				cinematicDialogGUI.gameObject.SetActive(false);
  			}
  			
  			animation.Stop("master");
  			animation["master"].speed = 1.0f;
  			// Rewinding to inPoint lets the next PlayCutscene start from the beginning.
  			animation["master"].time = this.inPoint;
  			if (resetState && saveInitialState)
  			{
  				ResetInitialState();
  			}
  			
  			// Playing actions are stopped in the next Update.
  			stopCutscene = true;
  		}
  	}
  	
  	// Force the cutscene to pause at the current playhead location
  	public void PauseCutscene()
  	{
  		if (state == CutsceneState.Playing)
  		{
  			// Cancels the pending stop timers. ResumeClips and ResumeSubtitles restart them from
  			// the current playhead.
  			StopAllCoroutines();	// Stop all running coroutines
  			state = CutsceneState.Paused;
  			
  			// Pause all of the currently playing actions
  			foreach (CutsceneAction a in playingClipActions)
  			{
  				a.Pause();
  			}
  			
  			animation["master"].speed = 0.0f;	// Stop animation playback
  		}
  	}
  
  	// Navigate to the previous dialog
  	public float GetTimePreviousDialog (float time)
  	{
  		foreach (CutsceneGroup g in groups)
  		{
  			if (CutsceneGroup.IsTextGroup(g))
  			{
  				CutsceneTrack track = g.GetTrack(0);
  
  				CutsceneAction[] actions = track.GetActionsInInterval(0, time);
  				
  				if (actions == null || actions.Length == 0)
  				{
  					return -1;
  				}
  				// If the playhead is inside the latest line, the line before it is returned.
  				// Returns -1 with no earlier line. Only the first text group is searched.
  				if ((actions[actions.Length - 1].StartSecond <= time) && (actions[actions.Length - 1].EndSecond >= time))
  				{
  					if (actions.Length > 1)
  					{
  						return actions[actions.Length - 2].StartSecond;
  					}
  					else
  					{
  						return -1;
  					}
  				}
  				else
  				{
  					return actions[actions.Length - 1].StartSecond;
  				}
  			}
  		}
  		return -1;
  	}
  
  	// Navigate to the next dialog
  	public float GetTimeNextDialog (float time)
  	{
  		foreach (CutsceneGroup g in groups)
  		{
  			if (CutsceneGroup.IsTextGroup(g))
  			{
  				CutsceneTrack track = g.GetTrack(0);
  
  				CutsceneAction[] actions = track.GetActionsInInterval(time, duration);
  				
  				if (actions == null || actions.Length == 0)
  				{
  					return -1;
  				}
  				// If the playhead is inside a line, the line after it is returned, else the next
  				// one to start. Returns -1 at the end.
  				if ((actions[0].StartSecond <= time) && (actions[0].EndSecond >= time))
  				{
  					if (actions.Length > 1)
  					{
  						return actions[1].StartSecond;
  					}
  					else
  					{
  						return -1;
  					}
  				}
  				else
  				{
  					return actions[0].StartSecond;
  				}
  			}
  		}
  		return -1;
  	}
  
	// Return the ending time of the next QTEAction
  	public float GetTimeQTEEnd(float time)
  	{
  		foreach (CutsceneGroup g in groups)
  		{
  			if (CutsceneGroup.IsQTEGroup(g))
  			{
  				CutsceneTrack track = g.GetTrack(0);
  				CutsceneAction[] actions = track.GetActionsInInterval(time, duration);
  				if (actions == null || actions.Length == 0)
  				{
  					return -1;
  				}
  				// Only the first QTE group is used. Returns -1 with no QTE at or after this time.
  				return actions[0].EndSecond;
  			}
  		}
  		return -1;
  	}
  
  	// Return the starting of the next QTEAction
  	public float GetTimeQTE (float time)
  	{
  		foreach (CutsceneGroup g in groups)
  		{
  			if (CutsceneGroup.IsQTEGroup(g))
  			{
  				CutsceneTrack track = g.GetTrack(0);
  				CutsceneAction[] actions = track.GetActionsInInterval(0, time);
  				
  				if (actions == null || actions.Length == 0)
  				{
  					return -1;
  				}
  				else
  				{
  					return actions[actions.Length - 1].StartSecond;
  				}
  			}
  		}
  		return -1;
  	}
  
  	// Get color
  	private string GetStringColor(string charname)
  	{	// Returns the color for the entity names
			// An unknown name throws, because the dictionary indexer finds no key.
			return ConversationsColors.conversationsNames[charname];
  	}
}

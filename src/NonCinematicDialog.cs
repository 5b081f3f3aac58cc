/*
 * Plays a list of subtitled sentences, in order or at random, around a group of NPCs, driven by a
 * container that calls Init once and then Update and OnGUI each frame. Update runs three timers:
 * delayTimeLeft holds off the first sentence, timeleft counts each whole slot of display plus
 * pause, and timeleft2 counts how long the current sentence stays shown. Picking a sentence starts
 * its animation and sound and switches off the NPCs' Controller and, if asked, InteractiveEntity;
 * running out turns them back on and, when sendEvent is set, sends NonCinematicFinished to
 * objToCall once. All dialogs share the one panel from Global.Instance.gameParams.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class NonCinematicDialog : ScriptableObject 
{
	public int dialogID;
	public bool activateHeadLookWhenFinish;
	public bool activateTouchableWhenFinish;
	public bool activateOnlyNPCNearest;
	public List<NonCinematicDialogSentence> sentenceList = new List<NonCinematicDialogSentence>();
	public List<NonCinematicDialogSentence> sentenceListRandom = new List<NonCinematicDialogSentence>();
	public bool dontLoop = true;
	public bool justOneSentence = true;
	public bool sendEvent;
	public GameObject objToCall;
	public float minTimeBetweenTexts = 3f;
	public float maxTimeBetweenTexts = 6f;
	public float delayatstart;
	public bool randomText;
	public bool enabled;
	/// <summary>
	/// Default clip of the NPC's Animation as it was when LaunchAnim last crossfaded.
	/// </summary>
	private AnimationClip lastAnim;
	/// <summary>
	/// Counts down the whole slot; once it reaches zero Update picks the next sentence and sets it
	/// to timeBetweenTexts plus that sentence's timeStay.
	/// </summary>
	private float timeleft; //tiempo de espera entre frases
	/// <summary>
	/// Counts down only the display part of the slot; Update, during a cinematic, and DestroyDialog
	/// zero it to end the display early.
	/// </summary>
	[HideInInspector]
	public float timeleft2; //tiempo de espera entre frases
	/// <summary>
	/// Start delay, reloaded from delayatstart by Init.
	/// </summary>
	private float delayTimeLeft;
	/// <summary>
	/// Shown in the inspector but overwritten by Init with a random value.
	/// </summary>
	public float timeBetweenTexts;
	public List<GameObject> npcAttachedList = new List<GameObject>();//Listado de objetos que debe contener el script
	/// <summary>
	/// Queue consumed by sequential mode; Init refills it from sentenceList.
	/// </summary>
	private List<NonCinematicDialogSentence> processedSentenceList = new List<NonCinematicDialogSentence>();
	private NonCinematicDialogSentence currentText;//Frase actual que suena
	private GameObject currentPlayer;
	/// <summary>
	/// Keeps its last value when currentNpc is still null.
	/// </summary>
	private float distanceToPlayer;
	/// <summary>
	/// Nearest NPC on the ground plane, overwritten by each nearest-NPC search in this class and
	/// kept between them, so a search that finds nothing leaves the previous pick.
	/// </summary>
	private GameObject currentNpc;
	[HideInInspector]
	public bool destroyDialog;
	
	private bool currentStateSubtitles = true;

#region INIT AND UPDATE FUNCTIONS

	/// <summary>
	/// Takes a container but stores nothing from it.
	/// </summary>
	public NonCinematicDialog(NonCinematicDialogContainer pContainer)
	{
		
	}
	
	/// <summary>
	/// Must run before Update: it refills the working sentence lists, draws the pause length, arms
	/// the start delay and caches the active player that OnGUI and PlayIdle use.
	/// </summary>
	public void Init()
	{
		processedSentenceList = new List<NonCinematicDialogSentence>();
		
		// Seeding with the current millisecond allows only 1000 seeds, so dialogs initialised in
		// the same millisecond draw the same pause. With min 3 and max 6 the call is Next(3000,
		// 6000), and a draw of 4521 becomes 4.521 s; Next throws if maxTimeBetweenTexts is below
		// minTimeBetweenTexts.
		System.Random rand = new System.Random( DateTime.Now.Millisecond );
		// The result lies in [min, max) seconds, to the millisecond, and is drawn once per Init.
		timeBetweenTexts = rand.Next( (int)(minTimeBetweenTexts*1000) , (int)(maxTimeBetweenTexts*1000) ) / 1000f;
		
		// Zero so that the first sentence is picked on the first Update after the start delay runs
		// out.
		timeleft = 0;
		timeleft2 = 0;
		destroyDialog = false;
		delayTimeLeft = delayatstart;
		// Both working lists are refilled from sentenceList, so a second Init starts them afresh.
		sentenceListRandom.Clear();
		if(sentenceList.Count > 0){
			for(int i=0 ; i < sentenceList.Count ; i++){
				sentenceListRandom.Add(sentenceList[i]);
				processedSentenceList.Add(sentenceList[i]);
			}
		}
		// The panel stays hidden until OnGUI shows a sentence. The player is read once here and
		// not refreshed, unlike the per-call lookups in LaunchAnim, PlayAnim and PlaySound.
		GameObject NonCinematicDialogPanel = Global.Instance.gameParams.NonCinematicDialogPanel;
		NonCinematicDialogPanel.gameObject.SetActive(false);
		currentPlayer = Global.Instance.gameParams.activePlayer;
		currentStateSubtitles = true;
	}
	
	public void Update()
	{
		if(enabled)
		{
			// In a cinematic the display timer is forced to zero every frame, so a shown sentence
			// ends at once and the Controllers are not turned back on.
			if(Global.Instance.gameManager.IsInCinematic)
			{
				//Pausamos lo que haya y reseteamos. Apagamos el ponc
				timeleft2 = 0;
			}
			
			if(delayTimeLeft <= 0)
			{
				// Example: timeBetweenTexts 4 and timeStay 3 give timeleft 7 and timeleft2 3; the
				// text shows for 3 s, stays hidden for 4 s, and then the next sentence is picked.
				timeleft -= Time.deltaTime;
				
				// Picking either fills currentText or leaves it null when the list is used up, and
				// the two branches below tell these apart.
				if(timeleft <= 0){
					//Siguiente Frase
					if(!randomText)
					{
						SequencialText();
					}
					else
					{
						RandomizeText();
					}
					if(currentText!=null){
						timeleft2 = currentText.timeStay;
						timeleft = timeBetweenTexts + currentText.timeStay;
					}
					else{//Fin de frases
						// Out of sentences: interaction and movement go back to the NPCs that are
						// not the player, the panel is hidden and the finished event is sent.
						if(activateTouchableWhenFinish){
							foreach(GameObject npc in npcAttachedList){
								if(npc != null){
									InteractiveEntity inEnt = npc.GetComponent<InteractiveEntity>();
									if(inEnt != null)
										inEnt.enabled = true;
								}
							}
						}
						GameObject NonCinematicDialogPanel = Global.Instance.gameParams.NonCinematicDialogPanel;
						NonCinematicDialogPanel.gameObject.SetActive(false);
						foreach(GameObject npc in npcAttachedList){
							if(npc != null){
								if(npc.GetComponent<Controller>() != null)
									if(npc.GetComponent<PlayerController>()==null)
										if(!Global.Instance.gameManager.IsInCinematic)
											npc.GetComponent<Controller>().enabled = true;
							}
						}
						// Clearing sendEvent and objToCall makes the event go out once; later
						// passes through this or the other send sites skip it.
						if(sendEvent && objToCall!=null){
							objToCall.SendMessage("NonCinematicFinished",SendMessageOptions.DontRequireReceiver);
							sendEvent = false;
							objToCall = null;
						}
					}
				}
				else if(timeleft2 > 0) //fuera del if else principal
						timeleft2 -= Time.deltaTime;
				else if(timeleft2<=0){
					// Reached every frame from the end of the display until the next pick. NPCs
					// with a PlayerController or StealthGame keep their Controller off here, and
					// the animation test must come before currentText is cleared.
					if(currentText != null && currentText.attachedAnimation != null){
						foreach(GameObject npc in npcAttachedList){
							if(npc != null){
								if(npc.GetComponent<Controller>() != null){
									if(npc.GetComponent<PlayerController>() == null)
									if(npc.GetComponent<StealthGame>() == null)
									if(!Global.Instance.gameManager.IsInCinematic)
											npc.GetComponent<Controller>().enabled = true;
								}
							}
						}					
					}
					currentText = null;
					GameObject NonCinematicDialogPanel = Global.Instance.gameParams.NonCinematicDialogPanel;
					NonCinematicDialogPanel.gameObject.SetActive(false);
					// && binds tighter than ||, so this reads justOneSentence || (both lists
					// empty); either case ends the dialog once its displayed sentence is over.
					if(justOneSentence || (processedSentenceList.Count==0) && (sentenceListRandom.Count==0)){
						if(sendEvent && objToCall!=null){
							objToCall.SendMessage("NonCinematicFinished",SendMessageOptions.DontRequireReceiver);
							sendEvent = false;
							objToCall = null;
						}
						enabled = false;
					}
				}
				// PlayAnim acts only while currentText is set, so the clip is kept going during
				// display and not during the pause.
				if(timeleft > 0){//Siempre comprueba (se active o no) si la animacion ha acabado
					PlayAnim();
				}
			}
			else{//Esperando delay inicial
				// No sentence timer runs until this start delay reaches zero.
				delayTimeLeft -= Time.deltaTime;
			}
		}
		else{
			GameObject NonCinematicDialogPanel = Global.Instance.gameParams.NonCinematicDialogPanel;
			NonCinematicDialogPanel.gameObject.SetActive(false);
			// This branch runs when the dialog is disabled, when currentText may already be null.
			if(currentText != null && currentText.attachedAnimation != null){
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){
						if(npc.GetComponent<Controller>() != null){
							if(npc.GetComponent<PlayerController>()==null)
							if(npc.GetComponent<StealthGame>() == null)
							if(!Global.Instance.gameManager.IsInCinematic)
									npc.GetComponent<Controller>().enabled = true;
						}
					}
				}					
			}
			if(sendEvent && objToCall!=null){
				objToCall.SendMessage("NonCinematicFinished",SendMessageOptions.DontRequireReceiver);
				sendEvent = false;
				objToCall = null;
			}
		}
	}
	
	/// <summary>
	/// Called from the container's OnGUI, which Unity runs once per GUI event, so the nearest-NPC
	/// search and the subtitles lookup can repeat within one frame.
	/// </summary>
	public void OnGUI()
	{
		if(enabled && currentText!=null)
		{
			GameObject NonCinematicDialogPanel = Global.Instance.gameParams.NonCinematicDialogPanel;
			UILabel mPanelLabel = NonCinematicDialogPanel.transform.Find("Label").GetComponent<UILabel>();
			
			// A text of exactly "." updates nothing and leaves the panel as it was.
			if(currentText.text!=".")
			{
				// Distances ignore height because both points are flattened to y = 0, and starting
				// at 999 means NPCs 999 units or more away are never picked.
				float minDist = 999;
				foreach(GameObject npc in npcAttachedList)
				{
					if(npc != null)
					{
						float actualDist = Vector3.Distance(new Vector3(currentPlayer.transform.position.x,0,currentPlayer.transform.position.z), new Vector3(npc.transform.position.x,0,npc.transform.position.z));
						if(actualDist < minDist)
						{
							minDist = actualDist;
							currentNpc = npc;
						}
					}
				}
				if(currentNpc!=null)
				{
					distanceToPlayer = Vector3.Distance(new Vector3(currentPlayer.transform.position.x,0,currentPlayer.transform.position.z), new Vector3(currentNpc.transform.position.x,0,currentNpc.transform.position.z));
				}
				// The fade applies only with a nonzero distance and at least one nonzero audio
				// distance. Example: min 5, max 15 and distance 10 give 1 - (10 - 5) / (15 - 5) =
				// 0.5; equal bounds never reach the division.
				if(distanceToPlayer!=0 && ((currentText.audioMinDistance != 0) || (currentText.audioMaxDistance != 0)))
				{
					if(distanceToPlayer <= currentText.audioMinDistance)
						mPanelLabel.alpha = 1;
					else if(distanceToPlayer >= currentText.audioMaxDistance)
						mPanelLabel.alpha = 0;
					else
					{
						mPanelLabel.alpha = 1 - ((distanceToPlayer - currentText.audioMinDistance) / (currentText.audioMaxDistance - currentText.audioMinDistance));
					}
				}
				else
				{
					mPanelLabel.alpha = 1;
				}
				
				
				// The setting is read on every call, so turning subtitles off hides the panel
				// while a sentence is playing; the sentence text is used as a localization key.
				this.currentStateSubtitles = Singleton<LoadSaveDataManager>.Instance.LoadSubtitles();
				if(this.currentStateSubtitles)
				{
					mPanelLabel.text = Singleton<LocalizationManager>.Instance.GetLocalizedEntry(currentText.text);
					NonCinematicDialogPanel.GetComponent<ReescaleAnchor>().UpdateAnchor();
					NonCinematicDialogPanel.gameObject.SetActive(true);
				}
				else
				{
					NonCinematicDialogPanel.GetComponent<ReescaleAnchor>().ResetAnchor();
					NonCinematicDialogPanel.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Takes the head of the queue. Without dontLoop the head is first appended, so [A, B, C]
	/// becomes [B, C, A]; with justOneSentence the whole queue is dropped, so nothing follows.
	/// </summary>
	private void SequencialText()
	{
		if(processedSentenceList.Count > 0)
		{
			currentText = processedSentenceList[0];
			//Ponemos la sentencia actual al final de la lista para que no se repita tan seguido
			if(!dontLoop)
			{
				processedSentenceList.Add(currentText);
			}
			if(justOneSentence)
			{
				processedSentenceList.Clear();
			}
			else{
				processedSentenceList.RemoveAt(0);
			}
			
			if(currentText.attachedAnimation != null)
			{
				foreach(GameObject npc in npcAttachedList)
				{
					if(npc != null)
					{
						if(npc.GetComponent<Controller>() != null)
						{
							if(npc.GetComponent<PlayerController>()==null){
								npc.GetComponent<Controller>().enabled = false;
							}
						}
					}
				}
			}
		}
		else
		{
			// PlayIdle runs before currentText is cleared because it acts only on a current
			// sentence that has an animation.
			enabled = false;
			if(activateHeadLookWhenFinish){
				PlayIdle();
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){
						HeadLookController headLook = npc.GetComponent<HeadLookController>();
						if (headLook) {
							headLook.Active = false;
						}
					}
				}
			}
			currentText = null;
		}
		// Still true only when a sentence was taken above.
		if(enabled){
			LaunchAnim(currentText);
			PlaySound();
			
			if(activateHeadLookWhenFinish){
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){
						HeadLookController headLook = npc.GetComponent<HeadLookController>();
						if (headLook) {
							headLook.enabled = true;
							headLook.Active = true;
						}
					}
				}
			}
			if(activateTouchableWhenFinish){
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){
						InteractiveEntity inEnt = npc.GetComponent<InteractiveEntity>();
						if(inEnt != null)
							inEnt.enabled = false;
					}
				}
			}
		}
		
	}
	/// <summary>
	/// Draws without repeats from sentenceListRandom; when that pool is empty it ends the dialog
	/// under dontLoop or justOneSentence and otherwise refills it from sentenceList.
	/// </summary>
	private void RandomizeText()
	{
		if(sentenceListRandom.Count == 0)
		{
			if(dontLoop || justOneSentence)
			{
				enabled = false;
				if(activateHeadLookWhenFinish){
					PlayIdle();
					foreach(GameObject npc in npcAttachedList){
						if(npc != null){
							HeadLookController headLook = npc.GetComponent<HeadLookController>();
							if (headLook) {
								headLook.Active = false;
							}
						}
					}
				}
				currentText = null;
			}
			else
			{
				for(int i=0 ; i < sentenceList.Count ; i++){
					sentenceListRandom.Add(sentenceList[i]);
				}
			}
		}
		if(enabled){
			// The int overload excludes the upper bound: the pool [A, B, C] gives an index from 0
			// to 2, say 1, which leaves [A, C].
			int tmp_index = UnityEngine.Random.Range(0,sentenceListRandom.Count);
			currentText = sentenceListRandom[tmp_index];
			if(justOneSentence)
			{
				sentenceListRandom.Clear();
			}
			else{
				sentenceListRandom.RemoveAt(tmp_index);
			}
			if(currentText.attachedAnimation != null)
			{
				foreach(GameObject npc in npcAttachedList)
				{
					if(npc != null){
						if(npc.GetComponent<Controller>() != null){
							if(npc.GetComponent<PlayerController>()==null)
								npc.GetComponent<Controller>().enabled = false;
						}
					}
				}
					
			}
			if(activateHeadLookWhenFinish){
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){
						HeadLookController headLook = npc.GetComponent<HeadLookController>();
						if (headLook) {
							headLook.enabled = true;
							headLook.Active = true;
						}
					}
				}
			}
			if(activateTouchableWhenFinish){
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){
						InteractiveEntity inEnt = npc.GetComponent<InteractiveEntity>();
						if(inEnt != null)
							inEnt.enabled = false;
					}
				}
			}
			//Lanzamos las animaciones del actual
			LaunchAnim(currentText);
			PlaySound();
		}
	}
#endregion

	/// <summary>
	/// Does nothing unless the current sentence has an animation. With activateOnlyNPCNearest only
	/// the NPC nearest the cached player returns to idle, otherwise each listed NPC does, and each
	/// is expected to carry an Entity component.
	/// </summary>
	public void PlayIdle()
	{
		if(currentText!=null)
		if(currentText.attachedAnimation != null){
			if(activateOnlyNPCNearest){
				float minDist = 999;
				foreach(GameObject npc in npcAttachedList)
				{
					if(npc != null)
					{
						float actualDist = Vector3.Distance(new Vector3(currentPlayer.transform.position.x,0,currentPlayer.transform.position.z), new Vector3(npc.transform.position.x,0,npc.transform.position.z));
						if(actualDist < minDist)
						{
							minDist = actualDist;
							currentNpc = npc;
						}
					}
				}
				if(currentNpc!=null)
				{
					currentNpc.GetComponent<Entity>().PlayIdle();
				}
			}
			else{
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){
						npc.GetComponent<Entity>().PlayIdle();
					}
				}
			}
		}
	}

	#region LAUNCH ANIMS & SOUNDS FUNCTIONS
	
	/// <summary>
	/// Crossfades over 0.5 s to the sentence's clip by name, on the nearest NPC or on all of them,
	/// so each NPC's Animation must hold a clip of that name.
	/// </summary>
	private void LaunchAnim(NonCinematicDialogSentence sentence)//Launch anim in same time with sound
	{
		if(sentence.attachedAnimation != null)
		{
			if(activateOnlyNPCNearest)
			{
				float minDist = 999;
				GameObject currentPlayer = Global.Instance.gameParams.activePlayer;
				foreach(GameObject npc in npcAttachedList)
				{
					if(npc != null)
					{
						float actualDist = Vector3.Distance(new Vector3(currentPlayer.transform.position.x,0,currentPlayer.transform.position.z), new Vector3(npc.transform.position.x,0,npc.transform.position.z));
						if(actualDist < minDist)
						{
							minDist = actualDist;
							currentNpc = npc;
						}
					}
				}
				if(currentNpc!=null){
					Animation tmp_anim = currentNpc.GetComponentInChildren<Animation>();
					if(tmp_anim != null){
						if(!(sentence.attachedAnimation == null)){
							lastAnim = tmp_anim.clip;
							tmp_anim.CrossFade(sentence.attachedAnimation.name, 0.5f);
						}
						else if(lastAnim != null){
							tmp_anim.CrossFade(lastAnim.name, 0.5f);
						}
					}
				}
			}
			else
			{
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){ 
						Animation tmp_anim = npc.GetComponentInChildren<Animation>();
						if(tmp_anim != null){
							if(!(sentence.attachedAnimation == null)){
								lastAnim = tmp_anim.clip;
								tmp_anim.CrossFade(sentence.attachedAnimation.name, 0.5f);
							}
							else if(lastAnim != null){
								tmp_anim.CrossFade(lastAnim.name, 0.5f);
							}
						}
					}
				}
			}	
		}	
	}
	
	/// <summary>
	/// Runs every frame while a slot is running; because of the IsPlaying test the crossfade is
	/// issued again only after the clip stops, which keeps a non-looping clip going through the
	/// display.
	/// </summary>
	private void PlayAnim()//Play anim in same time with sound
	{
		if(currentText!=null){
			if(activateOnlyNPCNearest && currentText.attachedAnimation)
			{
				float minDist = 999;
				GameObject currentPlayer = Global.Instance.gameParams.activePlayer;
				foreach(GameObject npc in npcAttachedList)
				{
					if(npc != null)
					{
						float actualDist = Vector3.Distance(new Vector3(currentPlayer.transform.position.x,0,currentPlayer.transform.position.z), new Vector3(npc.transform.position.x,0,npc.transform.position.z));
						if(actualDist < minDist)
						{
							minDist = actualDist;
							currentNpc = npc;
						}
					}
				}
				if(currentNpc!=null){
					Animation tmp_anim = currentNpc.GetComponentInChildren<Animation>();
					if(tmp_anim != null && currentText != null && !tmp_anim.IsPlaying(currentText.attachedAnimation.name))
						tmp_anim.CrossFade(currentText.attachedAnimation.name, 0.5f);
				}
			}else if(currentText.attachedAnimation != null)
			{
				foreach(GameObject npc in npcAttachedList){
					if(npc != null){
						Animation tmp_anim = npc.GetComponentInChildren<Animation>();
						if(tmp_anim != null && currentText != null && !tmp_anim.IsPlaying(currentText.attachedAnimation.name))
						{
							tmp_anim.CrossFade(currentText.attachedAnimation.name, 0.5f);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Picks the NPC nearest the active player regardless of activateOnlyNPCNearest and plays the
	/// sound there with the sentence's min and max distances, handing the new source to a LipSyncer
	/// on that NPC. With no NPC found it stops the sound by name instead.
	/// </summary>
	private void PlaySound()
	{
		if(currentText.attachedSound != null)
		{
			float minDist = 999;
			GameObject currentPlayer = Global.Instance.gameParams.activePlayer;
			foreach(GameObject npc in npcAttachedList)
			{
				if(npc != null)
				{
					float actualDist = Vector3.Distance(new Vector3(currentPlayer.transform.position.x,0,currentPlayer.transform.position.z), new Vector3(npc.transform.position.x,0,npc.transform.position.z));
					if(actualDist < minDist)
					{
						minDist = actualDist;
						currentNpc = npc;
					}
				}
			}
			if(currentNpc!=null && currentText !=null)
			{
				AudioSource newSource = PlayAudioClip(currentText.attachedSound.clip, currentNpc,1, currentText.audioMinDistance, currentText.audioMaxDistance);
				LipSyncer lip;
				lip = currentNpc.GetComponent<LipSyncer>();
				if((lip !=null) && (newSource !=null))
				{
					lip.SyncSound(newSource);
				}
			}
			else
			{
				SoundManager.StopSound(currentText.attachedSound.name);
			}
		}
	}
	
	/// <summary>
	/// Plays as an FX sound and loops when the current sentence asks for it; it reads currentText,
	/// so it depends on PlaySound having set it.
	/// </summary>
	private AudioSource PlayAudioClip(AudioClip clip, GameObject soundInObject, float volume, float minDistance, float maxDistance) {
		
		return SoundManager.PlaySoundInObject(ESoundType.FX, soundInObject, clip, volume, 1.0f, minDistance, maxDistance, currentText.loopSound);
	}
	
	#endregion
	private void OnDestroy()
	{
	}
	/// <summary>
	/// Stops the current sound, zeroes the display timer so that Update ends the display, and
	/// clears sendEvent so that NonCinematicFinished is not sent afterwards.
	/// </summary>
	public void DestroyDialog()
	{
		if(currentText!=null)
		if(currentText.attachedSound !=null)
		{
			SoundManager.StopSound(currentText.attachedSound.name);
		}
		timeleft2 = 0;
		destroyDialog = true;
		sendEvent = false;
	}
}

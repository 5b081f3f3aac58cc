/*
 * Plays a sequence of frames as video on a UITexture. Start sorts the textures by name and shows
 * the first one. Each Update advances a fractional frame index at FPS and swaps the material
 * texture only when the whole-number frame changes. At the last frame it either stops along with
 * the audio, or waits one second and loops. With audio enabled, an added AudioSource starts on the
 * first frames, and each update sets its playback time from the frame index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class VideoTexture : MonoBehaviour 
{
    // VIDEO VARIABLES
	public List<Texture> imageList = new List<Texture>();
    public float FPS = 30.0f;
    private int firstFrame;
	private int lastFrame;
    public bool videoLoop = false;
    private bool reset = false;
	
    // COMPONENTS
    public UITexture videoImage;
    
    public UILabel progressLabel;
	
	// AUDIO VARIABLES
	private AudioSource TargetAudio;
	private bool audioAttached = false;
	
	// Internal Variables
	private bool firstPlay = true;
	private Texture newTex;
	private Texture lastTex;
	private float index = 0;
	private int intIndex;
	private int lastIndex = -1;
	private bool stopVideo = false;
	private float currentTimeToReset;
	private float timeToReset = 1f;

	//AUDIO_SYNC VARIABLES/CONSTANTS
	public bool enableAudio = false;
	public AudioClip audioClip;
	
	void Awake ()
	{
		audioAttached = GetComponent("AudioSource") ? true : false;
	}
	
	void Start ()
	{
        imageList = imageList.OrderBy (go => go.name).ToList ();

        index = firstFrame;
		
		// Start shows imageList[0], so the list must hold at least one texture.
		lastFrame = imageList.Count -1;
		
		TargetAudio = gameObject.AddComponent<AudioSource> ();
		
		if(videoImage != null)
        { 
            videoImage.material.SetTexture("_MainTex", imageList[0]);
        }
    }
    
    void Update()
    {	
		if(stopVideo != true)
		{
			if(reset == true)
			{
				currentTimeToReset = Mathf.Clamp(currentTimeToReset + Time.deltaTime, 0f, timeToReset);

				if(currentTimeToReset >= timeToReset)
				{
					currentTimeToReset = 0f;
					reset = false;
				}
			}
			else
			{
				if(index < firstFrame+ 1 && enableAudio == true && firstPlay == true)
				{
					firstPlay = false;
					
					PlayAudio();
				}
				
				if(enableAudio == true)
				{
					SyncAudio();
				}
		
				// At 30 FPS and 60 rendered frames per second, index grows by 0.5 per update, so
				// each image shows for two updates.
				index += FPS * Time.deltaTime;
				
				intIndex = (int)index;

                // Clamping keeps imageList[intIndex] in range and holds the last frame.
                if (index >= lastFrame)
                {
                    index = lastFrame;
                    intIndex = lastFrame;
                }

				if(intIndex != lastIndex)
				{
					newTex = imageList[intIndex];
		
		        	//Change Material texture
					if(videoImage!= null)
					{
						videoImage.material.SetTexture("_MainTex", newTex);
					}
		        	//Cache last
		        	lastIndex = intIndex;
				}
		        //Force update
		        else if(intIndex == lastIndex && lastIndex == imageList.Count-1)
		        {
		        	// The last frame was reached again. Looping sets index to -1 and waits
		        	// timeToReset seconds before counting again; otherwise the video stops for
		        	// good.
		        	if(videoLoop == true)
		        	{
		        		intIndex = 0;
		        		index = -1;
		        		lastIndex = -1;
						reset = true;
		        	}
		        	else
		        	{
		        		stopVideo = true;
		
						StopAudio();
		        	}
		        }
			}
		}
    }
	
	public void PlayAudio()
	{
		if(audioClip != null) 
		{
			TargetAudio.clip = audioClip;	
			
			TargetAudio.dopplerLevel = TargetAudio.volume;
			TargetAudio.volume = TargetAudio.dopplerLevel * Singleton<LoadSaveDataManager>.Instance.LoadFXVolume();
			
			TargetAudio.time = 0;
			TargetAudio.Play();
			
			// A paused game keeps the audio paused from its first moment.
			if(Global.Instance.gameParams.isGamePaused == true) 			{
				TargetAudio.Pause();
			}
		}
	}
	
	public void SyncAudio()
	{
		if (TargetAudio != null)
		{
			// Audio time follows the frame index; at 30 FPS, frame index 45 seeks to 1.5 s.
			TargetAudio.time = index/FPS;
		}
	}
	
	public void StopAudio()
	{
		if (TargetAudio != null)
		{
			TargetAudio.Stop();
		}
	}
}

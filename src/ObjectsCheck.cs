/*
 * CheckSceneErrors takes the first camera tagged MainCamera and counts the enabled cameras outside
 * the HUD layer; MenuFixSceneCameras switches the main and HUD cameras on and turns the rest off.
 */
using System;
using UnityEngine;

public class ObjectsCheck : SceneCheck
{
	public ObjectsCheck()
	{
		category = "OBJ";
	}
	
	public override void Check()
	{
		CheckSceneErrors();
	}
	
	public static void CheckSceneErrors()
	{
		Camera cameraObj = null;
		int cameras = 0;
		
		Camera[] sceneCameras = UnityEngine.Object.FindObjectsOfType( typeof(Camera) ) as Camera[];
		foreach(Camera camera in sceneCameras)
		{
			// Camara Main
			if(camera.gameObject.tag == "MainCamera")
			{
				if(cameraObj == null)
				{
					cameraObj = camera;
				}
			}
			// Resto de camaras
			if(camera.enabled && camera.gameObject.layer != LayerMask.NameToLayer("HUD")) cameras++;
		}
	}
	
	
	/// <summary>
	/// Only the main camera keeps its AudioListener on. The tag test comes first, so a MainCamera
	/// on the HUD layer is treated as main; without a HUD layer NameToLayer gives -1 and every
	/// other camera is turned off.
	/// </summary>
	private static void MenuFixSceneCameras()
	{
		Camera[] sceneCameras = UnityEngine.Object.FindObjectsOfType( typeof(Camera) ) as Camera[];
		
		foreach(Camera camera in sceneCameras)
		{
			AudioListener aList = camera.GetComponent<AudioListener>();
			// Camara Main - Unica que deberia encenderse
			if(camera.gameObject.tag == "MainCamera")
			{
				camera.enabled = true;
				if(aList != null) aList.enabled = true;
			}
			// HUD - No es necesario encender HUD
			else if(camera.gameObject.layer == LayerMask.NameToLayer("HUD"))
			{
				camera.enabled = true;
				if(aList != null) aList.enabled = false;
			}
			else
			{
				camera.enabled = false;
				if(aList != null) aList.enabled = false;
			}
		}
	}
}

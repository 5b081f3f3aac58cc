/*
 * Forwards Unity's Start, Update and OnGUI to each dialog in dialogList whose enabled flag is set.
 * A dialog disabled at Start is never initialised here, and one that disables itself stops getting
 * Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class NonCinematicDialogContainer : MonoBehaviour
{
	public List<NonCinematicDialog> dialogList = new List<NonCinematicDialog>();
	
	void Start ()
	{
		foreach(NonCinematicDialog dialog in dialogList)
			if(dialog.enabled)
				dialog.Init();
	}
	
	void Update ()
	{
		foreach(NonCinematicDialog dialog in dialogList)
		{
			if(dialog.enabled)
			{
				dialog.Update();
			}
		}
	}
	
	void OnGUI()
	{
		foreach(NonCinematicDialog dialog in dialogList){
			if(dialog.enabled){
				dialog.OnGUI();
			}
		}
	}
	
	public void DestroyCurrentDialog(){
		if(dialogList!=null){
			foreach(NonCinematicDialog dialog in dialogList){
				if(dialog.enabled){
					dialog.DestroyDialog();
				}
			}
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

public class CheckDuplicateEntities
{
	public CheckDuplicateEntities()
	{
	}
	
	public static void CheckSceneForDuplicates()
	{
		// FindObjectsOfType returns only active loaded objects, so inactive entities are not
		// counted.
		Entity[] caldero = UnityEngine.Object.FindObjectsOfType(typeof(Entity)) as Entity[];
		System.Collections.Generic.Dictionary<string, int> audi = new System.Collections.Generic.Dictionary<string, int>{};
		System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<GameObject>> ferrari = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<GameObject>>{};
		// Entities are grouped by GameObject name: audi counts each name, and ferrari holds the
		// objects that share it.
		foreach(Entity colegio in caldero)
		{
			if(!audi.ContainsKey(colegio.name)){
				audi.Add(colegio.name, 1);
				List<GameObject> footballTeam = new List<GameObject>();
				footballTeam.Add(colegio.gameObject);
				ferrari.Add(colegio.name, footballTeam);
			}else{
				// For example, three entities named Crate give audi["Crate"] = 3 and three objects
				// in ferrari["Crate"].
				audi[colegio.name]++;
				ferrari[colegio.name].Add(colegio.gameObject);
			}
		}
	}
	
	
}

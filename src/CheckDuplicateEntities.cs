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
		Entity[] entities = UnityEngine.Object.FindObjectsOfType(typeof(Entity)) as Entity[];
		Dictionary<string, int> nameCounts = new Dictionary<string, int>();
		Dictionary<string, List<GameObject>> objectsByName = new Dictionary<string, List<GameObject>>();
		// Entities are grouped by GameObject name: nameCounts counts each name, and objectsByName
		// holds the objects that share it.
		foreach(Entity entity in entities)
		{
			if(!nameCounts.ContainsKey(entity.name)){
				nameCounts.Add(entity.name, 1);
				List<GameObject> sameName = new List<GameObject>();
				sameName.Add(entity.gameObject);
				objectsByName.Add(entity.name, sameName);
			}else{
				// For example, three entities named Crate give nameCounts["Crate"] = 3 and three
				// objects in objectsByName["Crate"].
				nameCounts[entity.name]++;
				objectsByName[entity.name].Add(entity.gameObject);
			}
		}
	}
	
	
}

using System.Linq;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

#if UNITY_WEBPLAYER
using uScript;

#else
	using uScript.Conditions;
	using uScript;
	using uScript.Events;
	using uScript.Actions;
#endif

public class GoSplinePathMaker : MonoBehaviour
{
	GoSpline 				Path;
	public List<GameObject> Nodes = new List<GameObject>();
	
	private void CheckNodes()
	{
		// Get Nodes from Children -->
		
		Nodes.Clear();
		
		var foundChildren = new List<GameObject>();
		foreach (Transform go in transform)
		{
			foundChildren.Add(go.gameObject);
		}
		
		
		// Order by Name -->
		
		Nodes = foundChildren.OrderBy(go => go.name).ToList();
	}
	
	private void GenerateVectorPath()
	{
		var vectorPath = new List<Vector3>();
		foreach (GameObject node in Nodes)
		{
			// Cast Ray down to get Grounded Position -->
			RaycastHit hit;
			int layerMask = Physics.DefaultRaycastLayers & ~((1 << GameParams.triggerLayer) | (1 << GameParams.PlayerLayer));
			
			Vector3 nodeVector = node.transform.position;
			if (Physics.Raycast(node.transform.position, -Vector3.up, out hit, 100f, layerMask)) // set ray length to arbitrary large amount b/c we're guaranteed a ground
			{
				nodeVector = hit.point;
			}
			vectorPath.Add(nodeVector);
		}
		
		Path = new GoSpline(vectorPath, true);
	}
	
	public GoSpline GetPath()
	{
		CheckNodes();
		GenerateVectorPath();
		return Path;
	}
	
	public GameObject GetLastGO()
	{
		CheckNodes();
		return Nodes[Nodes.Count - 1];
	}
}

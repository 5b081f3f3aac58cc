// Stand-in for GoKit's GoSpline: it keeps the path points it is built from.
using System.Collections.Generic;
using UnityEngine;

public class GoSpline
{
	private List<Vector3> _nodes;

	public GoSpline(List<Vector3> nodes, bool useStraightLines)
	{
		_nodes = nodes;
	}

	public List<Vector3> nodes
	{
		get { return _nodes; }
	}
}

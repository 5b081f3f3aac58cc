/*
 * Empty MonoBehaviour; its constructor, Start and Update do nothing.
 */
using UnityEngine;


public class GlobalQuality : MonoBehaviour
{
	public GlobalQuality()
	{
		
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}
}

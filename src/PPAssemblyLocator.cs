using UnityEngine;

/// <summary>
/// Using an assembly locator like this script allows your package to access scripts that live inside the plugins folder. 
/// You can also extend classes or create components from classes in the plugins folder this way as well.
/// </summary>
public class PPAssemblyLocator : MonoBehaviour { }

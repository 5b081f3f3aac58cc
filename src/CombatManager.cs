/*
 * A component flag telling whether combat is on. It starts off.
 */
using UnityEngine;

public class CombatManager : MonoBehaviour
{
	public bool isInCombat = false;
}

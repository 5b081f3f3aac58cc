/*
 * An empty component type with no fields or methods.
 */
using UnityEngine;

public class CombatPlayerCover : MonoBehaviour
{
}

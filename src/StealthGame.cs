/*
 * An empty MonoBehaviour that adds nothing to what it inherits.
 */
using UnityEngine;

public class StealthGame : MonoBehaviour
{
}

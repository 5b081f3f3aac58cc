/*
 * An empty component type; the example puts it on the NPC.
 */
using UnityEngine;

public class InteractiveEntity : MonoBehaviour
{
}

/*
 * An empty component base class that PlayerController derives from.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
}

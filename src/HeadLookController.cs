/*
 * A component that exposes only an Active flag, as an auto-property.
 */
using UnityEngine;

public class HeadLookController : MonoBehaviour
{
	public bool Active { get; set; }
}

/*
 * Player controller data: a direction, a roll flag, and joystickDeathZone set to 0.1.
 */
using UnityEngine;

public class PlayerController : Controller
{
	public Vector3 controllerDirection;
	public bool hasRolled = false;
	public float joystickDeathZone = 0.1f;
}

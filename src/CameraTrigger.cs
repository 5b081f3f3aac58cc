using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
}

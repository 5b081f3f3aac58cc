using UnityEngine;

// On an enemy prefab; EnemyAISetupHolder.EnemyPrefab refers to the prefab through it.
public class EnemyType : MonoBehaviour
{
}

using UnityEngine;

public class CombatBulletCounter : MonoBehaviour
{
	public int bulletCount = 6;

	// Builds one bullet icon under the panel for each bullet of the count.
	public void CreateBullets()
	{
		for (int i = 0; i < bulletCount; i++)
		{
			GameObject bullet = new GameObject("Bullet" + i);
			bullet.transform.parent = transform;
		}
	}
}

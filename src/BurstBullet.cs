/*
 * Splits into BulletCount bullets BurstTime seconds after spawning, plays an explosion sound and
 * effect, then destroys itself.
 */
using UnityEngine;

public class BurstBullet : MonoBehaviour 
{
	public int BulletCount;
	public GameObject BulletPrefab;
	public float BurstTime;
	public GameObject ExplodeEffect;

	private void Awake()
	{
		Invoke("Burst", BurstTime);
	}
	
	private void Burst()
	{
		float randomAngle = Random.Range(0f, 360f);
		for (int i = 0; i < BulletCount; i++)
		{
			// The angles are evenly spaced from a random offset, so 4 bullets fly at offset plus
			// 0, 90, 180 and 270 degrees.
			float angle = i / (float)BulletCount * 360f;
			Instantiate(BulletPrefab, transform.position, Quaternion.Euler(0, 0, angle + randomAngle));
		}
		
		ShowEffect();
		
		Destroy(gameObject);
	}
	
	public void ShowEffect()
	{
		Game.Sound.PlaySound(SoundType.GameRocketShotExplode);
		Instantiate(ExplodeEffect, transform.position, Quaternion.identity);
	}
}

/*
 * Carries the damage of one hit, which Health.OnHit subtracts or sends to the boss bar.
 */
using UnityEngine;

public class HitEvent
{
	public int Damage;

	public HitEvent(int damage, Vector3 position)
	{
		Damage = damage;
	}
}

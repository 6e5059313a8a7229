using UnityEngine;

public class HitEvent
{
	public int Damage;
	public Vector3 Position;

	public HitEvent(int damage, Vector3 position)
	{
		Damage = damage;
		Position = position;
	}
}

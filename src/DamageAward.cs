using UnityEngine;

/// <summary>
/// Drops a coin for every DamagePerCoin damage the enemy takes.
/// </summary>
public class DamageAward : MonoBehaviour
{
	public int DamagePerCoin;

	private int _damage;

	public void AddDamage(int damage)
	{
		_damage += damage;
		while (_damage >= DamagePerCoin)
		{
			_damage -= DamagePerCoin;
			Coin.Spawn(transform.position, 1);
		}
	}
}

using UnityEngine;

/// <summary>
/// Coins an enemy drops when it dies, plus a bonus coin unless bonuses are disabled.
/// </summary>
public class KillAward : MonoBehaviour
{
	public int Count;

	private bool _bonusesDisabled;

	public void DisableBonuses()
	{
		_bonusesDisabled = true;
	}

	public void Drop()
	{
		for (int i = 0; i < Count; i++)
		{
			Coin.Spawn(transform.position, 1);
		}
		if (!_bonusesDisabled)
		{
			Coin.Spawn(transform.position, 5);
		}
	}
}

/*
 * Keeps the balance in PlayerPrefs under "Money"; every write, and each difficulty change,
 * broadcasts a MoneyCountEvent.
 */
using UnityEngine;

public class MoneyManager : MonoBehaviour
{
	public int Current
	{
		get { return PlayerPrefs.GetInt("Money", 0); }
		private set
		{
			PlayerPrefs.SetInt("Money", value);
			NEvent.Dispatch(Game.GameObject, new MoneyCountEvent(value));
		}
	}

	private void OnEnable()
	{
		NEvent.AddListener<DifficultyChangeEvent>(Game.GameObject, OnDifficultyChange);
	}

	private void OnDisable()
	{
		NEvent.RemoveListener<DifficultyChangeEvent>(Game.GameObject, OnDifficultyChange);
	}

	private void OnDifficultyChange(DifficultyChangeEvent difficultyChangeEvent)
	{
		NEvent.Dispatch(Game.GameObject, new MoneyCountEvent(Current));

	}

	public void Earn(int amount)
	{

		// Negative amounts are ignored here and in Spend.
		if (amount < 0)
		{
			return;
		}
		Current += amount;
	}

	public void Spend(int amount)
	{

		if (amount < 0)
		{
			return;
		}
		// Overspending clamps to zero, e.g. 30 minus 50 leaves 0.
		if (Current < amount)
		{
			Current = 0;
		}
		else
		{
			Current -= amount;
		}

	}


}

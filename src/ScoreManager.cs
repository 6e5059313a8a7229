using UnityEngine;

/// <summary>
/// Counts this run's grazes, coins, hits and bombs from the events on the Game object; a scene
/// load starts a new run.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	private int _grazeCount;
	private int _coinCount;

	public int DeathCount { get; private set; }

	public int BombCount { get; private set; }

	/// <summary>
	/// One point per graze and per coin.
	/// </summary>
	public int GetScore()
	{
		return _grazeCount + _coinCount;
	}

	private void OnEnable()
	{
		NEvent.AddListener<GrazeEvent>(Game.GameObject, OnGraze);
		NEvent.AddListener<GetCoinEvent>(Game.GameObject, OnGetCoin);
		NEvent.AddListener<PlayerHitEvent>(Game.GameObject, OnPlayerHit);
		NEvent.AddListener<BombEvent>(Game.GameObject, OnBomb);
	}

	private void OnDisable()
	{
		NEvent.RemoveListener<GrazeEvent>(Game.GameObject, OnGraze);
		NEvent.RemoveListener<GetCoinEvent>(Game.GameObject, OnGetCoin);
		NEvent.RemoveListener<PlayerHitEvent>(Game.GameObject, OnPlayerHit);
		NEvent.RemoveListener<BombEvent>(Game.GameObject, OnBomb);
	}

	private void OnLevelWasLoaded(int level)
	{
		_grazeCount = 0;
		_coinCount = 0;
		DeathCount = 0;
		BombCount = 0;
	}

	private void OnGraze(GrazeEvent grazeEvent)
	{
		_grazeCount++;
	}

	private void OnGetCoin(GetCoinEvent getCoinEvent)
	{
		_coinCount++;
	}

	private void OnPlayerHit(PlayerHitEvent playerHitEvent)
	{
		DeathCount++;
	}

	private void OnBomb(BombEvent bombEvent)
	{
		BombCount++;
	}
}

// Stands in for Ultimate Mobile (store billing and game services): billing answers unpaid, scores stay in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
}

public class UM_InAppProduct
{
	public string id;
	public bool IsConsumable;
}

public class UM_PurchaseResult
{
	public UM_InAppProduct product;
	public bool isSuccess;
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

	private List<string> _pending = new List<string>();
	private List<string> _purchased = new List<string>();

	public bool IsPurchasingAvailable { get; private set; }

	public void Init()
	{
		IsPurchasingAvailable = true;
	}

	public void Purchase(string id)
	{
		_pending.Add(id);
	}

	/// <summary>
	/// Only a test calls this: the pending purchase of that product succeeds at once.
	/// </summary>
	public void Pay(string id)
	{
		if (_pending.Contains(id)) Finish(id, true);
	}

	public void RestorePurchases()
	{
		Debug.Log("RestorePurchases: nothing to restore");
	}

	public bool IsProductPurchased(string id)
	{
		return _purchased.Contains(id);
	}

	public UM_InAppProduct GetProductById(string id)
	{
		return new UM_InAppProduct { id = id };
	}

	void Update()
	{
		foreach (string id in _pending.ToArray())
			Finish(id, false);
	}

	private void Finish(string id, bool success)
	{
		_pending.Remove(id);
		if (success) _purchased.Add(id);
		if (OnPurchaseFlowFinishedAction != null)
			OnPurchaseFlowFinishedAction(new UM_PurchaseResult { product = GetProductById(id), isSuccess = success });
	}
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	private Dictionary<string, long> _scores = new Dictionary<string, long>();
	private HashSet<string> _achievements = new HashSet<string>();

	public void Connect()
	{
		Debug.Log("Game service: connected");
	}

	public void ShowLeaderBoardsUI()
	{
		Debug.Log("Game service: leaderboards UI");
	}

	public void ShowLeaderBoardUI(string id)
	{
		Debug.Log("Game service: leaderboard UI " + id + ", best " + GetCurrentPlayerScore(id));
	}

	public void SubmitScore(string id, long score)
	{
		if (score > GetCurrentPlayerScore(id)) _scores[id] = score;
	}

	public long GetCurrentPlayerScore(string id)
	{
		long score;
		_scores.TryGetValue(id, out score);
		return score;
	}

	public void UnlockAchievement(string id)
	{
		_achievements.Add(id);
	}

	public bool IsAchievementUnlocked(string id)
	{
		return _achievements.Contains(id);
	}
}

using UnityEngine;

/// <summary>
/// A dropped coin; earns its value when the magnet collects it.
/// </summary>
public class Coin : MonoBehaviour
{
	private int _value = 1;

	/// <summary>
	/// Drops a Game.Level.Coin of that value within 20 units of the position.
	/// </summary>
	public static void Spawn(Vector3 position, int value)
	{
		GameObject coin = Instantiate(Game.Level.Coin, position + (Vector3)H.RandomVector2(20), Quaternion.identity) as GameObject;
		coin.GetComponent<Coin>().SetValue(value);
	}

	public void SetValue(int value)
	{
		_value = value;
	}

	private void OnEnable()
	{
		NEvent.AddListener<GetCoinEvent>(gameObject, OnGetCoin);
	}

	private void OnDisable()
	{
		NEvent.RemoveListener<GetCoinEvent>(gameObject, OnGetCoin);
	}

	private void OnGetCoin(GetCoinEvent getCoinEvent)
	{
		Game.Money.Earn(_value);
	}
}

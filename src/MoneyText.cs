/*
 * Keeps a text mesh showing the coin balance, listening for MoneyCountEvent on the Game object
 * only while enabled.
 */
using UnityEngine;

/// <summary>
/// Shows the coin balance and follows MoneyCountEvent.
/// </summary>
public class MoneyText : MonoBehaviour
{
	private void OnEnable()
	{
		NEvent.AddListener<MoneyCountEvent>(Game.GameObject, OnMoneyCount);
		// Shows the current balance at once instead of waiting for the next event.
		OnMoneyCount(new MoneyCountEvent(Game.Money.Current));
	}

	private void OnDisable()
	{
		NEvent.RemoveListener<MoneyCountEvent>(Game.GameObject, OnMoneyCount);
	}

	private void OnMoneyCount(MoneyCountEvent moneyCountEvent)
	{
		GetComponent<tk2dTextMesh>().text = moneyCountEvent.Count.ToString();
	}
}

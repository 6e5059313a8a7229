using System;
using UnityEngine;

/// <summary>
/// Makes one ShipButton per ship and shows one at a time, starting at the current ship.
/// </summary>
public class ShipSelector : MonoBehaviour
{
	public ShipButton ButtonPrefab;
	public ShipButton[] Buttons;
	private int _selected;

	private void Awake()
	{
		ShopShip[] ships = Game.Upgrade.Ships;
		Buttons = new ShipButton[ships.Length];
		for (int i = 0; i < ships.Length; i++)
		{
			Buttons[i] = Instantiate(ButtonPrefab);
			Buttons[i].transform.SetParent(transform, false);
			Buttons[i].SetShip(ships[i]);
		}
		Select(Array.IndexOf(ships, Game.Upgrade.CurrentShip));
	}

	/// <summary>
	/// Clamped, so browsing stops at the first and the last ship.
	/// </summary>
	private void Select(int index)
	{
		_selected = Mathf.Clamp(index, 0, Buttons.Length - 1);
		for (int i = 0; i < Buttons.Length; i++)
		{
			Buttons[i].gameObject.SetActive(i == _selected);
		}
	}

	public void OnNextClick()
	{
		Select(_selected + 1);
	}

	public void OnPrevClick()
	{
		Select(_selected - 1);
	}
}

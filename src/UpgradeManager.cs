using System;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
	public ShopShip[] Ships;

	/// <summary>
	/// Saved by the ship's ID; the first ship until another is chosen.
	/// </summary>
	public ShopShip CurrentShip
	{
		get
		{
			string id = PlayerPrefs.GetString("CurrentShip", Ships[0].ID);
			return Array.Find(Ships, ship => ship.ID == id);
		}
		set { PlayerPrefs.SetString("CurrentShip", value.ID); }
	}

	public List<ShopShip> UnlockedShips
	{
		get { return new List<ShopShip>(Ships).FindAll(ship => ship.IsUnlocked); }
	}

	public void TestUpgradeAllAchievement()
	{
		if (Array.TrueForAll(Ships, ship => ship.FullyUpgraded()))
		{
			Achievement.upgrade_all_ships.Unlock();
		}
	}
}

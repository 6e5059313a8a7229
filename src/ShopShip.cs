/*
 * Describes one purchasable ship asset and keeps its purchase and upgrade state in PlayerPrefs
 * under keys built from _iconName. A ship is usable when its difficulty condition holds and it is
 * either free or bought; Unlock buys it with MoneyManager funds and makes it the current ship. The
 * three upgrade tracks share one cost table, and each successful upgrade runs achievement checks.
 */
using UnityEngine;




/// <summary>
/// Contains information about ship model, and ugrade
/// </summary>
public class ShopShip : ScriptableObject
{

	[SerializeField] private string _ID;

	[SerializeField] private string _shipName;

	[SerializeField] private string _iconName;

	public string ShootAnimation;
	public string SkillAnimation;
	public bool IsActiveSkill;

	[SerializeField] private LocalizedText _descriptions;

	[SerializeField] private int _cost;

	/// <summary>
	/// -1 needs all difficulties beaten, 0 needs none, any other value needs that difficulty
	/// beaten.
	/// </summary>
	[SerializeField] private int _difficultyRequirement;

	[SerializeField] private PlayerShip _prefab;

	[SerializeField] private int[] _upgradeCost;



	public string ID
	{
		get { return _ID; }
	}

	public string IconName
	{
		get { return _iconName; }
	}

	public string ShipName
	{
		get { return _shipName; }
	}

	public LocalizedText Description
	{
		get { return _descriptions; }
	}

	public int Cost
	{
		get { return _cost; }
	}

	public int DifficultyRequirement
	{
		get { return _difficultyRequirement; }
	}

	public bool DifficultyConditionSatisfied
	{
		get
		{
			if (DifficultyRequirement == -1)
			{
				return Game.Level.IsAllDifficultiesBeated;
			}
			if (DifficultyRequirement == 0)
			{
				return true;
			}
			return Game.Level.IsDifficultyBeated(DifficultyRequirement);
		}
	}

	public PlayerShip Prefab
	{
		get { return _prefab; }
	}

	public bool IsUnlocked
	{
		// && binds tighter than ||, so this reads (free or bought) and difficulty condition met.
		get { return _cost == 0 && DifficultyConditionSatisfied || PlayerPrefs.GetInt("Ship." + _iconName, 0) > 0 && DifficultyConditionSatisfied; }
	}

	public int MaxUpgradeLevel
	{
		// Level 0 is the starting level, so a table of 3 costs gives levels 0 to 2.
		get { return _upgradeCost.Length - 1;}
	}

	public void Unlock()
	{

		// On a purchase it spends Cost and switches to this ship; otherwise nothing changes, but
		// the achievement check below runs either way.
		if (!IsUnlocked && Game.Money.Current >= Cost)
		{
			PlayerPrefs.SetInt("Ship." + _iconName, 1);
			Game.Money.Spend(Cost);
			Game.Upgrade.CurrentShip = this;
		}

		TestUnlockAchievement();
	}

	private static void ShowInApp()
	{
		FindObjectOfType<ShopMenu>().InAppShop.SetActive(true);
		FindObjectOfType<ShopMenu>().InAppShop.SendMessage("ShowOops");
	}

	/// <summary>
	/// Fires when the unlocked list is as long as the full ship list.
	/// </summary>
	private void TestUnlockAchievement()
	{
		if (Game.Upgrade.UnlockedShips.Count == Game.Upgrade.Ships.Length)
		{
			Achievement.unlock_all_ships.Unlock();
		}
	}

	private void TestUpgradeAchievement()
	{
		Game.Upgrade.TestUpgradeAllAchievement();
		if (FullyUpgraded())
		{
			Achievement.upgrade_ship.Unlock();
		}
	}

	public bool FullyUpgraded()
	{
		return HealthLevel == MaxUpgradeLevel && BombsLevel == MaxUpgradeLevel && WeaponsLevel == MaxUpgradeLevel;
	}

    public int UpgradeCost(int level)
    {
        // Out-of-range levels return -1 instead of throwing.
        if (level < 0)
            return -1;
        if (level >= _upgradeCost.Length)
            return -1;
        return _upgradeCost[level] * PlatformManager.CostMultiplier;
    }

	public int HealthLevel
	{
		get { return PlayerPrefs.GetInt("Ship." + _iconName + ".Health", 0); }
	}

	public bool UpgradeHealth()
	{
		if (HealthLevel >= (_upgradeCost.Length) - 1)
		{
			return false;
		}

        // Going from level N to N+1 costs entry N+1 times CostMultiplier; e.g. costs {0,100,250}
        // with multiplier 2 charge 200 then 500, and entry 0 is never charged.
        int upgradeCost = _upgradeCost[HealthLevel + 1] * PlatformManager.CostMultiplier;
		if (Game.Money.Current >= upgradeCost)
		{
			PlayerPrefs.SetInt("Ship." + _iconName + ".Health", HealthLevel + 1);
			Game.Money.Spend(upgradeCost);
			TestUpgradeAchievement();
			return true;
		}

        // Only when short of money, and only on platforms with in-app purchases, the in-app shop
        // is opened with its ShowOops message.
        if (PlatformManager.InApp)
            ShowInApp();

		return false;

	}

	public int BombsLevel
	{
		get { return PlayerPrefs.GetInt("Ship." + _iconName + ".Bombs", 0); }
	}

	/// <summary>
	/// Same pattern as UpgradeHealth, with its own ".Bombs" key.
	/// </summary>
	public bool UpgradeBombs()
	{
		if (BombsLevel >= (_upgradeCost.Length) - 1)
		{
			return false;
		}

		int upgradeCost = _upgradeCost[BombsLevel + 1] * PlatformManager.CostMultiplier;
		if (Game.Money.Current >= upgradeCost)
		{
            PlayerPrefs.SetInt("Ship." + _iconName + ".Bombs", BombsLevel + 1);
			Game.Money.Spend(upgradeCost);
			TestUpgradeAchievement();
			return true;
		}

        if (PlatformManager.InApp)
            ShowInApp();

		return false;

	}

    public int WeaponsLevel
    {
        get { return PlayerPrefs.GetInt("Ship." + _iconName + ".Weapons", 0); }
    }

    public bool UpgradeWeapons()
    {
        if (WeaponsLevel >= (_upgradeCost.Length) - 1)
        {
            return false;
        }

        int upgradeCost = _upgradeCost[WeaponsLevel + 1] * PlatformManager.CostMultiplier;
        if (Game.Money.Current >= upgradeCost)
        {
            PlayerPrefs.SetInt("Ship." + _iconName + ".Weapons", WeaponsLevel + 1);
            Game.Money.Spend(upgradeCost);
            TestUpgradeAchievement();
            return true;
        }

        if (PlatformManager.InApp)
            ShowInApp();

        return false;

    }

 

}

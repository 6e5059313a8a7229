using UnityEngine;

/// <summary>
/// One ship in the shop: a shop tab with its price and upgrade bars, and a description tab.
/// </summary>
public class ShipButton : MonoBehaviour
{
	public tk2dSprite Icon;
	public tk2dTextMesh NameText;
	public tk2dTextMesh CostText;
	public GameObject ShopTab;
	public GameObject DescriptionTab;
	public LocalizeTextMesh Description;
	public UpgradeBar HealthBar;
	public UpgradeBar BombsBar;
	public UpgradeBar WeaponsBar;
	private ShopShip _ship;

	public void SetShip(ShopShip ship)
	{
		_ship = ship;
		Icon.SetSprite(ship.IconName);
		NameText.text = ship.ShipName;
		HealthBar.Type = UpgradeType.Health;
		HealthBar.SetShip(ship);
		BombsBar.Type = UpgradeType.Bombs;
		BombsBar.SetShip(ship);
		WeaponsBar.Type = UpgradeType.Weapons;
		WeaponsBar.SetShip(ship);
		ShowCost();
		OnShopTabClick();
	}

	/// <summary>
	/// The price shows until the ship is owned.
	/// </summary>
	private void ShowCost()
	{
		CostText.text = _ship.IsUnlocked ? string.Empty : _ship.Cost.ToString();
	}

	public void OnDescriptionTabClick()
	{
		Description.SetLocalization(_ship.Description);
		ShopTab.SetActive(false);
		DescriptionTab.SetActive(true);
	}

	public void OnShopTabClick()
	{
		DescriptionTab.SetActive(false);
		ShopTab.SetActive(true);
	}

	/// <summary>
	/// An owned ship is chosen; once its difficulty is beaten, Unlock buys it if not owned and the money is there,
	/// and tests the all-ships achievement either way.
	/// </summary>
	public void OnBuyClick()
	{
		if (_ship.IsUnlocked)
		{
			Game.Upgrade.CurrentShip = _ship;
		}
		if (_ship.DifficultyConditionSatisfied)
		{
			_ship.Unlock();
		}
		ShowCost();
	}
}

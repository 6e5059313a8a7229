using UnityEngine;

/// <summary>
/// One upgrade of a ship: its level out of the maximum, the next level's price, and the button that
/// buys it.
/// </summary>
public class UpgradeBar : MonoBehaviour
{
	public UpgradeType Type;
	public tk2dTextMesh LevelText;
	public tk2dTextMesh CostText;
	private ShopShip _ship;

	public void SetShip(ShopShip ship)
	{
		_ship = ship;
		ShowLevel();
	}

	public void OnUpgradeClick()
	{
		switch (Type)
		{
			case UpgradeType.Health:
				_ship.UpgradeHealth();
				break;
			case UpgradeType.Bombs:
				_ship.UpgradeBombs();
				break;
			default:
				_ship.UpgradeWeapons();
				break;
		}
		ShowLevel();
	}

	/// <summary>
	/// At the maximum level UpgradeCost gives -1 and the price is left blank.
	/// </summary>
	private void ShowLevel()
	{
		int level = Type == UpgradeType.Health ? _ship.HealthLevel : Type == UpgradeType.Bombs ? _ship.BombsLevel : _ship.WeaponsLevel;
		int cost = _ship.UpgradeCost(level + 1);
		LevelText.text = level + "/" + _ship.MaxUpgradeLevel;
		CostText.text = cost < 0 ? string.Empty : cost.ToString();
	}
}

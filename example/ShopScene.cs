using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The shop: the ship selector with a button per ship, the in-app shop, and the newly unlocked ships shown in turn.</summary>
	static void ShopScene()
	{
		Add<Camera>(Obj("Main Camera")).transform.position = new Vector3(0, 0, -10);
		BuildShop(null);
		GameObject unlock = Obj("UnlockAnimation");
		Add<UnlockAnimation>(unlock, "Icon", Sprite(unlock, Game.Upgrade.Ships.Select(s => s.IconName).ToArray()), "NameText", Text("UnlockedName", unlock.transform));
	}

	/// <summary>
	/// The shop menu with its coin balance (Money), its hidden in-app shop (its apology Oops, its no-video label NoVideo,
	/// the buttons CoinPack1 to CoinPack4, NoAds, Restore, Video and Close), and the ship selector: Next and Prev, and per
	/// ship ShopTabButton, DescriptionTabButton, Buy and the upgrade buttons HealthUpgrade, BombsUpgrade, WeaponsUpgrade.
	/// </summary>
	static ShopMenu BuildShop(Transform parent)
	{
		GameObject shop = Obj("ShopMenu", parent), inApp = Obj("InAppShop", shop.transform);
		Add<MoneyText>(Text("Money", shop.transform).gameObject);
		foreach (string name in new[] { "CoinPack1", "CoinPack2", "CoinPack3", "CoinPack4", "NoAds", "Restore", "Video", "Close" })
			Button(name, inApp.transform, inApp, "On" + name + "Click");
		Add<InAppShop>(inApp, "Oops", Sprite(Obj("Oops", inApp.transform)).gameObject.Also(o => o.SetActive(false)),
			"NoVideoLabel", Text("NoVideo", inApp.transform).gameObject.Also(o => o.SetActive(false)));
		inApp.SetActive(false);
		GameObject button = Prefab("ShipButton"), shopTab = Obj("ShopTab", button.transform), descriptionTab = Obj("DescriptionTab", button.transform);
		Button("ShopTabButton", button.transform, button, "OnShopTabClick");
		Button("DescriptionTabButton", button.transform, button, "OnDescriptionTabClick");
		Button("Buy", shopTab.transform, button, "OnBuyClick");
		Add<ShipButton>(button, "Icon", Sprite(Obj("Icon", button.transform), Game.Upgrade.Ships.Select(s => s.IconName).ToArray()),
			"NameText", Text("Name", button.transform), "CostText", Text("Cost", shopTab.transform), "ShopTab", shopTab, "DescriptionTab", descriptionTab,
			"Description", Add<LocalizeTextMesh>(Text("Description", descriptionTab.transform).gameObject),
			"HealthBar", Bar("Health", shopTab.transform), "BombsBar", Bar("Bombs", shopTab.transform), "WeaponsBar", Bar("Weapons", shopTab.transform));
		GameObject selector = Obj("ShipSelector", shop.transform);
		Button("Next", selector.transform, selector, "OnNextClick");
		Button("Prev", selector.transform, selector, "OnPrevClick");
		Add<ShipSelector>(selector, "ButtonPrefab", button.GetComponent<ShipButton>());
		return Add<ShopMenu>(shop, "InAppShop", inApp);
	}

	static UpgradeBar Bar(string type, Transform parent)
	{
		GameObject bar = Obj(type + "Bar", parent);
		Button(type + "Upgrade", bar.transform, bar, "OnUpgradeClick");
		return Add<UpgradeBar>(bar, "LevelText", Text("Level", bar.transform), "CostText", Text("Cost", bar.transform));
	}

	static tk2dTextMesh Text(string name, Transform parent)
	{
		return Add<tk2dTextMesh>(Obj(name, parent), "font", Font("Main"));
	}
}

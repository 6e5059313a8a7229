/*
 * Plays the tutorial and the shop through scripted taps, drags and clicks. Each check looks at
 * what the steps so far leave behind: lessons, coins, ship unlocks and the current ship, upgrade
 * levels, in-app purchases and the queue of unlock animations.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialShopTests : GameTest
{
	/// <summary>Types the lines split at ';', "tap" being a press released on a later frame.</summary>
	static void Play(string lines)
	{
		// Every occurrence of tap is replaced before the split, so each one becomes three lines.
		Type(lines.Replace("tap", "press;wait 0.1;release").Split(';'));
	}

	[Fact]
	public void TheTutorialTappedThroughGivesItsLessonsThenEndsTheFirstPlayAndLoadsTheGame()
	{
		Scenes.Boot("Tutorial");
		Play("mouse 320 240;wait 3;tap;wait 1;tap;wait 6.5;click Yes;wait 1;tap;wait 0.5;press;wait 2.5;release;wait 5.5;tap;wait 3.1");
		Assert.True(Object("Stars").activeSelf);
		// Drags the ship to the highlighted bullet's x and back to centre. Being hit there costs
		// one death and one health.
		Play("press;wait 0.05;mouse " + (int)(320 + Object("BulletHighlight").transform.position.x) + " 240;wait 0.1;release;mouse 320 240;wait 3.5");
		Assert.Equal(1, Game.ScoreManager.DeathCount);
		Assert.Equal(2, Game.Player.Health.Current);
		Play("tap;press;wait 0.05;mouse -400 240;wait 0.1;release;mouse 320 240;wait 5.8;tap;wait 1;tap;wait 1;tap;wait 2.8;tap;wait 0.5;tap;wait 1");
		Assert.Equal(2, Game.Player.Ship.BombCount);
		// Using one of the two bombs counts it and clears every bullet.
		Play("click BombButton;wait 3");
		Assert.Equal(1, Game.ScoreManager.BombCount);
		Assert.Empty(Game.ParticleBullets.GetBullets());
		Play("tap;wait 1;tap;wait 12.5;tap;wait 0.5;press;wait 0.05;mouse 601 240;wait 0.1;release;mouse 320 240;wait 7;tap;wait 14;tap;wait 8");
		// The lessons leave 119 coins. The health upgrade bought later takes this to the final 19.
		Assert.Equal(19 + 100, Game.Money.Current);
		Play("tap;wait 0.5;click NextButton;wait 1.8;tap;wait 0.5;click DetailsButton;wait 1");
		Assert.True(GameObject.Find("DescriptionTab"));
		Play("tap;wait 0.5;click BackButton;wait 1;tap;wait 0.5;click BuyButton;wait 1;tap;wait 1;tap;wait 2;tap;wait 0.5;click UpgradeButton;wait 1");
		Assert.Equal(1, Game.Upgrade.Ships[0].HealthLevel);
		Assert.False(Game.Upgrade.Ships[1].IsUnlocked);
		Play("tap;wait 3;tap;wait 1;tap;wait 2;tap;wait 1;click SkillButton;wait 0.5");
		Assert.True(Game.Player.Ship.ActiveSkill.IsActivated);
		Play("wait 10;tap;wait 2");
		Assert.False(Game.Level.FirstTimePlay);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(19, Game.Money.Current);
	}

	[Fact]
	public void NoAtTheFirstQuestionSaysGoodbyeAndEndsTheTutorialAsSkipped()
	{
		Scenes.Boot("Tutorial");
		// Answering No ends the tutorial as skipped and still clears FirstTimePlay.
		Play("wait 3;tap;wait 1;tap;wait 6.5;click No;wait 1;tap;wait 1");
		Assert.True(Tutorial.IsTutorialSkiped);
		Assert.False(Game.Level.FirstTimePlay);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void TheShopBrowsesShipsSwitchesTabsBuysChoosesAndUpgradesAsTheShipRulesSay()
	{
		Scenes.Boot("Shop", "--dev", "--platform", "Android");
		ShopShip[] ships = Game.Upgrade.Ships;
		// With no coins, Buy leaves Piercer locked.
		Play("wait 0.1;click Next;click Buy");
		Assert.Equal("Piercer", GameObject.Find("Name").GetComponent<tk2dTextMesh>().text);
		Assert.False(ships[1].IsUnlocked);
		Play("click DescriptionTabButton");
		Assert.True(GameObject.Find("DescriptionTab") && !GameObject.Find("ShopTab"));
		// M adds 1000, which buys Piercer and makes it current, leaving nothing for the next ship.
		Play("click ShopTabButton;key M;click Buy;click Next;click Buy");
		Assert.True(ships[1].IsUnlocked);
		Assert.False(ships[2].IsUnlocked);
		Assert.Equal(ships[1], Game.Upgrade.CurrentShip);
		Play("click Next;click Next;click Prev;click Prev;click Prev;click Prev");
		Assert.Equal("Vampire", GameObject.Find("Name").GetComponent<tk2dTextMesh>().text);
		// Buy on the owned Vampire chooses it, and its three first upgrades take 900 of the next
		// 1000.
		Play("click Buy;key M;click HealthUpgrade;click BombsUpgrade;click WeaponsUpgrade");
		Assert.Equal(ships[0], Game.Upgrade.CurrentShip);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { ships[0].HealthLevel, ships[0].BombsLevel, ships[0].WeaponsLevel });
		Assert.Equal(100, Game.Money.Current);
		Assert.False(GameObject.Find("Oops"));
		// With 100 coins the next weapons level is out of reach. The level stays at 1, Oops
		// appears and the bar shows 1/3 and the 600 cost.
		Play("click WeaponsUpgrade");
		Assert.Equal(1, ships[0].WeaponsLevel);
		Assert.True(GameObject.Find("Oops"));
		Assert.Equal("1/3", GameObject.Find("WeaponsBar").GetComponentInChildren<tk2dTextMesh>().text);
		Assert.Equal("600", GameObject.Find("WeaponsBar").GetComponentsInChildren<tk2dTextMesh>().Last().text);
	}

	[Fact]
	public void TheInAppShopSellsOnlyAPaidPackAVideoOnlyWhenFilledAndCloses()
	{
		Scenes.Boot("Shop", "--platform", "Android");
		// With no coins on Android, the upgrade click opens the in-app shop. Every pack is tapped,
		// but only coin_pack_2 is paid, for 5000.
		Play("wait 0.1;click HealthUpgrade;click CoinPack1;click CoinPack2;click CoinPack3;click CoinPack4;click NoAds;click Restore");
		SA_Singleton<UM_InAppPurchaseManager>.instance.Pay("coin_pack_2");
		Play("wait 0.1;click Video");
		Assert.Equal(5000, Game.Money.Current);
		Assert.True(GameObject.Find("NoVideo"));
		// Fill is static, so it is set back before the test goes on.
		AdColony.Fill = true;
		Play("click Video");
		AdColony.Fill = false;
		Assert.True(Game.Money.Current > 5000);
		Play("click Close");
		Assert.False(Object("InAppShop").activeSelf || Object("Oops").activeSelf);
	}

	[Fact]
	public void TheShopShowsTheBalanceItOpensWithAndFollowsIt()
	{
		Scenes.Boot("Game", "--dev");
		Play("key M;load Shop;wait 1");
		// The shop opens showing the 1000 from M, and buying Piercer brings the display to 0.
		Assert.Equal("1000", GameObject.Find("Money").GetComponent<tk2dTextMesh>().text);
		Play("click Next;click Buy");
		Assert.Equal("0", GameObject.Find("Money").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void ChoosingAnOwnedShipGivesTheAllShipsAchievementOnceEveryShipIsOwned()
	{
		Scenes.Boot("Shop", "--dev");
		// After key P, the second Next and Buy choose an owned ship, and that gives
		// unlock_all_ships.
		Play("key M;click Next;click Buy;key P;click Next;click Buy");
		Assert.True(SA_Singleton<UM_GameServiceManager>.instance.IsAchievementUnlocked("unlock_all_ships"));
	}

	[Fact]
	public void TheShopShowsEachShipABeatenDifficultyUnlockedInTurnAndEmptiesTheQueue()
	{
		Scenes.Boot("Game", "--dev");
		Play("key P;load Shop;wait 1");
		// The unlocks from key P play one at a time, 2 s each, Rocket then Magnet. The list is
		// empty once none is showing.
		Assert.Equal("Rocket", GameObject.Find("UnlockAnimation").GetComponent<tk2dSprite>().SpriteName);
		Assert.Equal("Rocket", GameObject.Find("UnlockedName").GetComponent<tk2dTextMesh>().text);
		Play("wait 2");
		Assert.Equal("Magnet", GameObject.Find("UnlockedName").GetComponent<tk2dTextMesh>().text);
		Play("wait 2");
		Assert.False(GameObject.Find("UnlockAnimation"));
		Assert.Empty(UnlockAnimation.UnlockList);
	}
}

/*
 * Checks the game-wide managers: ads by platform, saved coins, sound volumes, language and
 * localized assets, upgrade levels, purchases and ship achievements. Where a test needs a second
 * start, Host.Reset and another Scenes.Boot play it in the same working directory, with its saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ManagerTests : GameTest
{
	[Fact]
	public void BootInitsAdsOnlyWhereThePlatformAdvertises()
	{
		Scenes.Boot("Game", "--platform", "Android");
		Assert.Contains(Host.SceneObjects, g => g.name == "Advertisement(Clone)");
		Host.Reset();
		Scenes.Boot("Game");
		Assert.DoesNotContain(Host.SceneObjects, g => g.name == "Advertisement(Clone)");
	}

	[Fact]
	public void CoinsEarnedWithTheCheatKeyAreSavedAndReadBackOnTheNextStart()
	{
		Scenes.Boot("Game", "--dev");
		// Each M press in a --dev build adds 1000 coins, so two presses give 2000.
		Type("key M", "key M");
		Assert.Equal(2000, Game.Money.Current);
		Host.Reset();
		Scenes.Boot("Game");
		// Without --dev the M key adds nothing, so the 2000 seen here is the amount the first
		// start saved.
		Type("key M", "wait 0.1");
		Assert.Equal(2000, Game.Money.Current);
	}

	[Fact]
	public void SoundsPlayAtTheGlobalAndCollectionVolumeAndLoopedSoundsFollowPitchVolumeAndSoundOn()
	{
		Scenes.Boot("Game", "--dev");
		Game.Sound.GlobalVolume = 0.5f;
		Game.Sound.Collections[1].Volume = 0.4f;
		Game.Sound.PlaySound(SoundType.TutorialBelt);
		AudioSource belt = Object("TutorialBelt").GetComponent<AudioSource>(), engine = Object("Engine").GetComponent<AudioSource>();
		Assert.True(belt.isPlaying);
		// 0.2 is the global 0.5 times the 0.4 volume of collection 1.
		Assert.Equal(0.2f, belt.volume, 3);
		// Keypad2 sets the game speed to 0.5, and the looped engine's pitch follows it.
		Type("key Keypad2", "wait 0.5");
		Assert.False(belt.isPlaying);
		Assert.Equal(0.5f, engine.pitch, 3);
		Assert.Equal(0.25f, engine.volume, 3);
		// With sound off, a new play does not start and the looped engine stops as well.
		Game.Sound.SoundOn = false;
		Game.Sound.PlaySound(SoundType.TutorialBelt);
		Type("wait 0.1");
		Assert.False(belt.isPlaying);
		Assert.False(engine.isPlaying);
	}

	[Fact]
	public void TheSystemLanguageGivesTheSuffixAndALanguageChosenInTheSceneWins()
	{
		Russian(() =>
		{
			Scenes.Boot("Game");
			Assert.Equal(Language.rus, Game.Language.CurrentLanguage);
			Assert.Equal("_rus", Game.Language.Suffix);
			Host.Reset();
			// A language given on the boot line wins over the Russian system language.
			Scenes.Boot("Game", "--language", "fra");
			Assert.Equal(Language.fra, Game.Language.CurrentLanguage);
			Assert.Equal("_fra", Game.Language.Suffix);
		});
	}

	[Fact]
	public void LocalizedObjectsTakeTheRussianSpriteFontTextAndClipsWhereThereAreSome()
	{
		Russian(() =>
		{
			Scenes.Boot("Game");
			Type("wait 1", "press", "wait 0.1", "release", "wait 1.5");
			Assert.Equal("p_skill_Vampire_rus", Object("SkillButton").GetComponent<tk2dSprite>().SpriteName);
			tk2dTextMesh tap = Object("TapText").GetComponent<tk2dTextMesh>();
			Assert.Equal("Main_rus", tap.font.name);
			Assert.Equal("_rus", tap.text);
			Assert.Equal("BombAnim_rus", Object("BombIcon").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
			GameObject omg = UnityEngine.Object.Instantiate(Game.Level.OMG);
			Assert.Equal("OMG_rus", omg.GetComponent<FlashSprite>().CurrentAnimation.name);
		});
	}

	[Fact]
	public void UpgradeValueLevelUpSpendsTheNextCostRaisesTheLevelAndStopsAtTheTop()
	{
		Scenes.Boot("Game", "--dev");
		Type("key M");
		var value = new UpgradeValue(new UpgradeInfo { Type = UpgradeType.Bombs, Costs = new[] { 0, 100, 200 }, Values = new[] { 1f, 2f, 3f } });
		var events = new List<UpgradeType>();
		NEvent.AddListener<LevelUpEvent>(Game.GameObject, e => events.Add(e.Type));
		// Traced from level 0 with 1000 coins, the first LevelUp spends Costs[1] = 100 and the
		// second spends Costs[2] = 200. The third is at the top, so it spends nothing and sends no
		// event. That leaves level 2, 700 coins and two events.
		value.LevelUp();
		value.LevelUp();
		value.LevelUp();
		Assert.Equal(2, value.Level);
		Assert.Equal(700, Game.Money.Current);
		Assert.Equal(new[] { UpgradeType.Bombs, UpgradeType.Bombs }, events);
	}

	[Fact]
	public void AnUnfilledAdEndsInOnFailAndAnUnpaidCoinPackAddsNoCoins()
	{
		Scenes.Boot("Game", "--platform", "Android");
		bool failed = false, paid = true;
		Action<bool> onFail = label => failed = true;
		PurchaseFinishedHandler onFinished = (purchase, success) => paid = success;
		Advertisement.OnFail += onFail;
		InAppPurchase.coin_pack_1.PurchaseFinished += onFinished;
		// No ad is filled on this boot, so Show ends in OnFail. The pack is never paid, so it
		// finishes with success false and grants no coins.
		Advertisement.Show(Advertisement.GameOverPlacement);
		InAppPurchase.coin_pack_1.Purchase();
		Type("wait 0.1");
		// Both events hang off static members, so the handlers are removed before later tests run.
		Advertisement.OnFail -= onFail;
		InAppPurchase.coin_pack_1.PurchaseFinished -= onFinished;
		Assert.True(failed);
		Assert.False(paid);
		Assert.Equal(0, Game.Money.Current);
	}

	[Fact]
	public void APurchaseTappedTwiceAndThenPaidGrantsItsRewardOnce()
	{
		Scenes.Boot("Game", "--platform", "Android");
		int results = 0;
		PurchaseFinishedHandler onFinished = (purchase, success) => results++;
		InAppPurchase.coin_pack_2.PurchaseFinished += onFinished;
		InAppPurchase.coin_pack_2.Purchase();
		InAppPurchase.coin_pack_2.Purchase();
		// After two taps and a single payment, the handler runs once and the pack's 5000 coins are
		// granted once.
		SA_Singleton<UM_InAppPurchaseManager>.instance.Pay("coin_pack_2");
		Type("wait 0.1");
		InAppPurchase.coin_pack_2.PurchaseFinished -= onFinished;
		Assert.Equal(1, results);
		Assert.Equal(5000, Game.Money.Current);
	}

	[Fact]
	public void UpgradesStopAtTheTopAndTheUpgradeAchievementsWaitForEveryShipAndShortMoneyOnAPCOpensNoInAppShop()
	{
		Scenes.Boot("Shop", "--dev");
		UM_GameServiceManager service = SA_Singleton<UM_GameServiceManager>.instance;
		Type("click HealthUpgrade");
		// Without --platform, the click made with too little money leaves the in-app shop closed.
		Assert.False(Object("InAppShop").activeSelf);
		Type("key P");
		for (int i = 0; i < 10; i++)
			Type("key M");
		for (int ship = 0; ship < 4; ship++)
		{
			if (ship > 0)
				Type("click Next", "click Buy");
			for (int i = 0; i < 4; i++)
				Type("click HealthUpgrade", "click BombsUpgrade", "click WeaponsUpgrade");
			Assert.True(service.IsAchievementUnlocked("upgrade_ship"));
			Assert.Equal(ship == 3, service.IsAchievementUnlocked("upgrade_all_ships"));
		}
		// Ten M presses give 10000. From that, 1000 goes on ships and 700 on each of the three
		// upgrade tracks of four ships. The fourth round of clicks finds every track at the top
		// and spends nothing.
		Assert.Equal(10000 - 1000 - 4 * 3 * 700, Game.Money.Current);
	}

	static void Russian(Action test)
	{
		// Runs the test under a Russian LANG and restores the old value even if the test throws. A
		// null old value removes the variable again.
		string lang = Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		try
		{
			test();
		}
		finally
		{
			Environment.SetEnvironmentVariable("LANG", lang);
		}
	}
}

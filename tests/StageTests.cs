/*
 * Plays stages through typed input and direct spawns to check stage order and saves, scoring,
 * grazes and hits, weapon types, boss damage, menus, the equalizer and the cheat keys. Mouse x 320
 * maps to world x 0. Shoot drops a particle bullet onto the ship, Spawn places an enemy and Fire
 * launches a ship's bullet prefab from y -100.
 */
using System.Linq;
using LevelControllerPackage;
using LevelParserV3;
using UnityEngine;
using Xunit;
using UObject = UnityEngine.Object;

public class StageTests : GameTest
{
	static UM_GameServiceManager Service { get { return SA_Singleton<UM_GameServiceManager>.instance; } }

	static Vector3 ShipAt { get { return Game.Player.Ship.transform.position; } }

	/// <summary>
	/// The bullet starts 60 units above the ship and moves at 300 units/s towards it, so it reaches
	/// the ship's height after 0.2 s. dx sets how far to the side it passes.
	/// </summary>
	static ParticleBullet Shoot(float dx, ParticleBulletType type = ParticleBulletType.Smallest)
	{
		return Game.ParticleBullets.SpawnUnusedParticle("").SetPosition(ShipAt.x + dx, ShipAt.y + 60).SetVelocity(0, -300).SetType(type);
	}

	static Enemy Spawn(float x, float y)
	{
		return Game.Level.SpawnEnemy().SetPosition(x, y, 0);
	}

	static void Fire(int ship, float x)
	{
		UObject.Instantiate(Game.Upgrade.Ships[ship].Prefab.GetComponent<Gun>().BulletPrefab, new Vector3(x, -100, 0), Quaternion.identity);
	}

	[Fact]
	public void StagePlaysItsTrackThenUnlocksAndStartsTheNextAndTheLastEndsInFinalWithScoreAndAchievements()
	{
		Scenes.Boot("Game");
		// Every stage track is 2 s long. So 2.5 s after boot the first stage has ended, level 1 is
		// saved under 1.MaxLevel and the second track is playing.
		Type("wait 0.5");
		Assert.Equal("Infiltration", Game.Music.Source.clip.name);
		Assert.True(Game.Music.Source.isPlaying && LevelPlayer.Main.LevelLaunched);
		Assert.Contains(Host.SceneObjects, g => g.name == "NextLevelBanner(Clone)");
		Type("wait 2");
		Assert.Equal(1, Game.Level.CurrentLevel);
		Assert.Equal("Porridge", Game.Music.Source.clip.name);
		Assert.Equal(1, PlayerPrefs.GetInt("1.MaxLevel"));

		Host.Reset();
		// Stage 7 at difficulty 2 ends in Final and saves 8 under 2.MaxLevel. The single graze
		// from Shoot(20) is the score posted to the normal board.
		Scenes.Boot("Game", "--difficulty", "2", "--stage", "7");
		Type("wait 0.5");
		Shoot(20);
		Type("wait 2.5");
		Assert.Equal("Final", Application.loadedLevelName);
		Assert.Equal(8, PlayerPrefs.GetInt("2.MaxLevel"));
		Assert.Equal(1, Service.GetCurrentPlayerScore("normal"));
		Assert.True(Service.IsAchievementUnlocked("beat_normal") && Service.IsAchievementUnlocked("dont_get_hit"));
	}

	[Fact]
	public void TheStageScriptSendsAnEnemyToShootDownForCoinsThenALaserAndBulletsAtTheShip()
	{
		WriteWav("Infiltration", 12, 0);
		Scenes.Boot("Game");
		Game.Player.Health.EvadeChance = 0;
		Type("mouse 320 240", "press", "wait 2.1");
		Enemy enemy = UObject.FindObjectOfType<Enemy>();
		// Mouse x is world x plus 320, so this puts the ship under the enemy to shoot it down.
		Type("mouse " + (int)(320 + enemy.transform.position.x) + " 240", "wait 1.5");
		Assert.False(enemy.IsAlive());
		Type("mouse " + (int)(320 + enemy.transform.position.x) + " 440", "wait 0.5");
		Assert.Equal(3 + 5 + 2, Game.Money.Current);
		Assert.Equal(6, Game.ScoreManager.GetScore());
		// Standing under the laser costs the first death. Staying put for 5 s more lets the
		// scripted bullets cost a second one and leave a graze effect.
		Type("mouse " + (int)(320 + UObject.FindObjectOfType<Laser>().transform.position.x) + " 240", "wait 0.2");
		Assert.Equal(1, Game.ScoreManager.DeathCount);
		Type("wait 5");
		Assert.Equal(2, Game.ScoreManager.DeathCount);
		Assert.Contains(Host.SceneObjects, g => g.name == "GrazeEffect(Clone)");
		// After 12.3 s of waits the 12 s track is over, level 1 is unlocked and no enemy is left.
		Type("wait 3");
		Assert.Equal(1, Game.Level.CurrentLevel);
		Assert.Empty(UObject.FindObjectsOfType<Enemy>());
	}

	[Fact]
	public void PracticeAndDemoEndInTheirMenusAndReplayingAnEarlierStageKeepsTheUnlockedOne()
	{
		// With five levels already unlocked, practising stage 1 ends in its own menu and unlocks
		// no achievement. The demo leaves the saved 5 alone.
		PlayerPrefs.SetInt("1.MaxLevel", 5);
		Scenes.Boot("Game", "--practice", "--stage", "1");
		Type("wait 2.5");
		Assert.True(Object("LevelCompleteMenu").activeSelf);
		Assert.Equal(1, Game.Level.CurrentLevel);
		Assert.False(Service.IsAchievementUnlocked("beat_casual"));

		Host.Reset();
		Scenes.Boot("Game", "--demo");
		Type("wait 4.5");
		Assert.True(Object("LevelDemoCompleteMenu").activeSelf);
		Assert.False(Object("LevelCompleteMenu").activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("1.MaxLevel"));
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void HoldingDownShootsTheBossUntilItExplodesDropsCoinsAndTheNextStageStarts()
	{
		Scenes.Boot("Game", "--stage", "3");
		// Holding the press keeps the ship firing. After 2.5 s the boss is partly down and the
		// bar's x scale is its health over 500.
		Type("wait 0.5", "press", "wait 2");
		Assert.True(Object("Bar").activeSelf && Game.Music.Source.isPlaying);
		Assert.InRange(BossHealthBar.Main.Current, 1, 499);
		Assert.Equal(BossHealthBar.Main.Current / 500, Object("Bar").transform.localScale.x, 3);
		Type("wait 5");
		Assert.Equal(0, BossHealthBar.Main.Current);
		Assert.False(LevelPlayer.Main.LevelLaunched);
		Type("wait 2.5");
		Assert.Empty(UObject.FindObjectsOfType<Boss>());
		Assert.True(UObject.FindObjectsOfType<Coin>().Length >= 80);
		Type("wait 2");
		Assert.Equal(4, Game.Level.CurrentLevel);
		Assert.True(LevelPlayer.Main.LevelLaunched);
		Assert.False(Object("Bar").activeSelf);
	}

	[Fact]
	public void DragMovesTheShipOnTheFieldReleaseOpensTheMenuWhoseBombClearsBulletsAndSkillDrains()
	{
		Scenes.Boot("Game", "--stage", "3");
		// The press at screen centre leaves the ship at x 0, so an 80 pixel drag moves it to 80. A
		// far drag stops at shw * 1.05 - 55.
		Type("mouse 320 240", "press", "wait 0.1", "mouse 400 240", "wait 0.1");
		Assert.Equal(80, ShipAt.x, 3);
		Type("mouse 5000 240", "wait 0.1");
		Assert.Equal(LevelScript.shw * 1.05f - 55, ShipAt.x, 3);
		// Releasing opens the menu and slows time to 0.1. Its bomb clears the two bullets shot
		// just before and uses the ship's only bomb.
		Type("wait 10", "release", "wait 1");
		Assert.Equal(0.1f, Time.timeScale, 3);
		Assert.True(Object("MenuHolder").activeSelf);
		Shoot(100);
		Shoot(-100);
		Type("click BombButton", "wait 0.1");
		Assert.True(BombFlash.Main.IsActive);
		Assert.Empty(Game.ParticleBullets.GetBullets());
		Assert.Equal(0, Game.Player.Ship.BombCount);

		Type("press", "wait 0.1", "release", "wait 1");
		Assert.Equal(-150, Object("BombButton").transform.position.x, 3);
		Type("click SkillButton", "wait 1");
		ActiveSkill skill = Game.Player.Ship.ActiveSkill;
		Assert.True(skill.IsActivated && Object("CloseCombatSkill").activeSelf);
		// Energy between 1 and 9.5 a second after activation shows the skill is draining but has
		// not run out.
		Assert.InRange(skill.Energy, 1, 9.5f);

		int money = Game.Money.Current;
		Coin.Spawn(ShipAt + new Vector3(0, 30, 0), 1);
		Type("wait 0.5");
		Assert.Equal(money + 1, Game.Money.Current);
	}

	[Fact]
	public void ANearMissIsAGrazeTheHitRadiusFollowsTheBulletTypeAnEvadeTakesNothingAndTheShieldBlocks()
	{
		Scenes.Boot("Game");
		// Side offsets 20 and 8 are both near misses for the smallest bullet, so each graze scores
		// 1 and health stays at 2.
		Shoot(20);
		Shoot(8);
		Type("wait 0.4");
		Assert.Equal(2, Game.ScoreManager.GetScore());
		Assert.Equal(2, Game.Player.Health.Current);
		Game.Player.Health.EvadeChance = 1;
		Shoot(0);
		Type("wait 0.4");
		Assert.Equal(2, Game.Player.Health.Current);
		Assert.False(Game.Player.Health.IsShielded);
		Game.Player.Health.EvadeChance = 0;
		// The big bullet hits at offset 8, where a small one grazed, taking one health and
		// counting a death. The next direct hit is blocked by the shield, which destroys the
		// bullet.
		Shoot(8, ParticleBulletType.Big);
		Type("wait 0.4");
		Assert.Equal(1, Game.Player.Health.Current);
		Assert.Equal(1, Game.ScoreManager.DeathCount);
		ParticleBullet blocked = Shoot(0);
		Type("wait 0.4");
		Assert.Equal(1, Game.Player.Health.Current);
		Assert.True(Game.Player.Health.IsShielded && !blocked.IsAlive);
	}

	[Fact]
	public void PiercingHitsEachEnemyOnceSplashHitsAllInRadiusAndBossDamageGoesToTheBar()
	{
		Scenes.Boot("Game");
		Type("wait 0.2");
		Enemy first = Spawn(200, 0);
		Enemy boss = UObject.Instantiate(Game.Level.Bosses[3]).SetPosition(200, 150, 0);
		Enemy near = Spawn(-110, 0), hit = Spawn(-200, 0), far = Spawn(-320, 0);
		// Gives first and hit a second collider from a copy of their image, so a weapon that
		// struck each collider would show double damage.
		foreach (Enemy twoColliders in new[] { first, hit })
			((GameObject)UObject.Instantiate(twoColliders.Image, twoColliders.transform.position, Quaternion.identity)).transform.SetParent(twoColliders.transform);
		Type("wait 0.1");
		// The piercing shot at x 200 passes through first and the boss. First loses 10 once, and
		// the boss's 10 comes off the bar while its own Health stays at 500.
		Fire(1, 200);
		// The rocket at x -200 explodes once. Hit and near, 90 units away, lose 10 each, while
		// far, 120 away, is untouched.
		Fire(2, -200);
		Type("wait 0.6");
		Assert.Equal(90, first.GetComponent<Health>().Current);
		Assert.Equal(490, BossHealthBar.Main.Current);
		Assert.Equal(500, boss.GetComponent<Health>().Current);
		Assert.Equal(new[] { 90, 90, 100 }, new[] { near, hit, far }.Select(e => e.GetComponent<Health>().Current));
		Assert.Single(Host.SceneObjects, g => g.name == "RocketExplode(Clone)");
		Fire(2, 0);
		Type("wait 0.4");
		Assert.Equal(6, Host.SceneObjects.Count(g => g.name == "RocketShard(Clone)"));

		// A boss set to OnBackground takes no hit damage, so the bar stays at 490.
		boss.SetHealthType(HealthType.OnBackground);
		NEvent.Dispatch(boss.gameObject, new HitEvent(100, Vector3.zero));
		Assert.Equal(490, BossHealthBar.Main.Current);
		int coins = UObject.FindObjectsOfType<Coin>().Length;
		NEvent.Dispatch(far.gameObject, new HitEvent(100, Vector3.zero));
		Type("wait 0.1");
		Assert.False(far.IsAlive());
		Assert.Equal(coins + 2 + 3 + 1, UObject.FindObjectsOfType<Coin>().Length);
	}

	[Fact]
	public void EqualizerShowsTheToneAndTheDancerKeepsTheStageTempo()
	{
		WriteWav("Infiltration", 2, 1000);
		Scenes.Boot("Game");
		Type("wait 1");
		float[] bars = Object("Equalizer").transform.Cast<Transform>().Select(t => t.localScale.y).ToArray();
		Assert.Equal(4, System.Array.IndexOf(bars, bars.Max()));
		tk2dSpriteAnimator dancer = Object("DanceMan").GetComponent<tk2dSpriteAnimator>();
		Assert.Equal("Dance1", dancer.CurrentClip.name);
		Assert.Equal(12 * 120 / 60f, dancer.ClipFps);
		DanceManAnimator.Main.Die();
		Assert.Equal("Dance_died", dancer.CurrentClip.name);
		DanceManAnimator.Main.Revive();
		Assert.Equal("Dance1", dancer.CurrentClip.name);

		// 64 samples of a sine with 5 whole cycles. Over the first 32 bins, half the sample count,
		// the FFT magnitude peaks at bin 5.
		float[] re = Enumerable.Range(0, 64).Select(i => Mathf.Sin(2 * Mathf.PI * 5 * i / 64)).ToArray(), im = new float[64];
		new FFT(64).Run(ref re, ref im);
		float[] magnitude = re.Zip(im, (r, i) => r * r + i * i).Take(32).ToArray();
		Assert.Equal(5, System.Array.IndexOf(magnitude, magnitude.Max()));
	}

	[Fact]
	public void CheatKeysWorkOnlyInADevelopmentBuildAndTheScreenshotKeyInAny()
	{
		Scenes.Boot("Game", "--dev");
		// Together these keys raise the bombs to 2, set the three infinite flags, add the FPS
		// counter and nudge the speed to 1.01.
		Type("key N", "key H", "key F", "key B", "key U", "key KeypadPlus");
		Assert.Equal(2, Game.Player.Ship.BombCount);
		Assert.True(Game.Cheat.InfiniteHealth && Game.Cheat.InfiniteFocus && Game.Cheat.InfiniteBomb);
		Assert.Contains(Host.SceneObjects, g => g.name == "HUDFPS(Clone)");
		Assert.Equal(1.01f, Game.DifficultyManager.Speed, 3);
		Type("key Keypad1");
		Assert.Equal(2, Game.DifficultyManager.Speed);
		Type("key Keypad2");
		Assert.Equal(0.5f, Game.DifficultyManager.Speed);
		Type("key Keypad0", "key U", "key P");
		Assert.Equal(1, Game.DifficultyManager.Speed);
		Assert.DoesNotContain(Host.SceneObjects, g => g.name == "HUDFPS(Clone)");
		Assert.Equal(8, Game.Level.GetMaxUnlockedLevel(4));
		// R then Alpha3 leave 8 unlocked only on difficulty 3.
		Type("key R", "key Alpha3");
		Assert.Equal(new[] { 0, 0, 8, 0 }, Enumerable.Range(1, 4).Select(Game.Level.GetMaxUnlockedLevel));
		Assert.Contains(Host.SceneObjects, g => g.name == "CheatPanel");

		Host.Reset();
		// Without --dev only the screenshot key has an effect. Bombs, levels, flags and the cheat
		// panel stay as they were.
		Scenes.Boot("Game");
		Type("key N", "key P", "key H", "key S");
		Assert.True(System.IO.File.Exists("Screenshot.png"));
		Assert.Equal(1, Game.Player.Ship.BombCount);
		Assert.Equal(0, Game.Level.GetMaxUnlockedLevel(1));
		Assert.False(Game.Cheat.InfiniteHealth);
		Assert.DoesNotContain(Host.SceneObjects, g => g.name == "CheatPanel");
	}
}

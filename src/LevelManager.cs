/*
 * Tracks which stage is playing, saves per-difficulty progress in PlayerPrefs and runs the
 * end-of-stage sequence. Win starts WinProcess, which clears bullets and ordinary enemies, plays
 * the boss death if the stage has one, then either moves on through GoToNextLevel or, for practice
 * or after the last stage, checks achievements, submits the score and shows results. Raising the
 * saved max level can queue ships for the unlock animation. In demo builds Awake trims the stage
 * and boss lists to DemoCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;
using LevelControllerPackage;

public class LevelManager : MonoBehaviour
{
	public int DemoCount;

	public bool IsPractice = true;
	public bool IsPracticeUnlocked;
	public bool IsTutorial;

	public int StartLevel;
	public int CurrentLevel;

	public GameObject EmergencyPrefab;
	public GameObject BigEmeregencyPrefab;
	public GameObject OMG;
	public GameObject NextLevelBanner;
	public GameObject Explosion;
	public GameObject Coin;

	[SerializeField]
	private Enemy EnemyPrefab;

	[SerializeField] 
	private Laser LaserPrefab;

	/// <summary>
	/// Stored as 1/0 in PlayerPrefs; defaults to true when the key has never been written.
	/// </summary>
	public bool FirstTimePlay
	{
		get { return PlayerPrefs.GetInt("FirstTimePlay", 1) == 1; }
		set { PlayerPrefs.SetInt("FirstTimePlay", value ? 1 : 0); }
	}

	public LevelParserV3.LevelScript[] LevelScripts = new LevelParserV3.LevelScript[]{
		new LevelParserV3.Level_Infiltration(),
		new LevelParserV3.Level_Porridge(),
		new LevelParserV3.Level_LucidDreams(),
		new LevelParserV3.Level_BossEwj(),
		new LevelParserV3.Level_MomentOfTruth(),
		new LevelParserV3.Level_Boss3(),
		new LevelParserV3.Level_StreetWise(),
        new LevelParserV3.Level_Dash()
	};

	public Enemy[] Bosses;

	public LevelParserV3.LevelScript CurrentLevelScript
	{
		get { return LevelScripts[CurrentLevel]; }
	}

	void Awake()
	{
		// DemoCount must not exceed the length of LevelScripts or Bosses, or the copy loop runs
		// past their ends.
		if (Game.DemoBuild)
		{
			LevelParserV3.LevelScript[] newLevelScripts = new LevelParserV3.LevelScript[DemoCount];
			Enemy[] newBosses = new Enemy[DemoCount];

			for (int i = 0; i < DemoCount; i++)
			{
				newLevelScripts[i] = LevelScripts[i];
				newBosses[i] = Bosses[i];
			}
			LevelScripts = newLevelScripts;
			Bosses = newBosses;
		}
	}

	public Enemy SpawnEnemy()
	{
		return EnemyPrefab.Clone();
	}

	public Laser CreateLaser()
	{
		return Instantiate(LaserPrefab);
	}


	public bool IsDifficultyBeated(int difficulty)
	{
		// A difficulty counts as beaten once its saved max level reaches the number of stages,
		// e.g. 8 with the full list.
		return GetMaxUnlockedLevel(difficulty) >= LevelScripts.Length;
	}

	public bool IsAllDifficultiesBeated
	{
		get
		{
			return Game.Level.IsDifficultyBeated(1) &&
				   Game.Level.IsDifficultyBeated(2) &&
				   Game.Level.IsDifficultyBeated(3) &&
				   Game.Level.IsDifficultyBeated(4);
		}
	}

	public bool GetIsBeated(int difficulty, int stageNum)
	{

		// Key format is "<difficulty>.Beated.<stage>", e.g. "2.Beated.3"; unset keys read as not
		// beaten.
		return PlayerPrefs.GetInt(string.Format("{0}.Beated.{1}", difficulty, stageNum), 0) == 1;
	}

	public void SetIsBeated(int difficulty, int stageNum, bool value = true)
	{

		PlayerPrefs.SetInt(string.Format("{0}.Beated.{1}", difficulty, stageNum), value ? 1 : 0);
	}

	public int GetMaxUnlockedLevel(int difficulty)
	{
		if (IsPracticeUnlocked)
		{
			return LevelScripts.Length - 1;
		}

		return PlayerPrefs.GetInt(string.Format("{0}.MaxLevel", difficulty), 0);
	}

	public void SetMaxUnlockedLevel(int difficulty, int value)
	{
		int maxLevel = GetMaxUnlockedLevel(difficulty);

		// The old value was read first so the check below knows whether it went up; the new value
		// is written before IsDifficultyBeated runs, so that check already sees it, and it is
		// stored even if lower.
		PlayerPrefs.SetInt(string.Format("{0}.MaxLevel", difficulty), value);

		if (maxLevel < value && Game.Level.IsDifficultyBeated(difficulty))
		{
			ShopShip[] ships = Game.Upgrade.Ships;

			for (int i = 0; i < ships.Length; i++)
			{
				// Ships needing this difficulty are queued, plus ships marked -1 once difficulties
				// 1 to 4 are all beaten.
				if (ships[i].DifficultyRequirement == difficulty ||
					(Game.Level.IsAllDifficultiesBeated && ships[i].DifficultyRequirement == -1))
				{
					UnlockAnimation.UnlockList.Enqueue(ships[i]);
				}
			}
		}
	}

	public void Win()
	{
		LevelParserV3.LevelPlayer.Main.LevelLaunched = false;
		StartCoroutine(WinProcess());
	}

	private IEnumerator WinProcess()
	{
		RemoveAllBullets();
		// A null entry in Bosses means the stage has no boss, so the explosion sequence is
		// skipped.
		if (Bosses[CurrentLevel] != null)
		{
			if (LevelParserV3.LevelPlayer.Main.FirstMusicLap)
			{
				Achievement.win_boss_before_loop.Unlock();
			}
			yield return StartCoroutine(BossExplosion());
		}

		if (IsPractice || CurrentLevel == LevelScripts.Length)
		{
			TestAchievements();
			SubmitScore();
			ShowResults();
		}
		else
		{
			StartCoroutine(GoToNextLevel());
		}
	}

	private void SubmitScore()
	{
		Leaderboard.SubmitScoreForDifficulty(Game.Difficulty, Game.ScoreManager.GetScore());
	}

	private void TestAchievements()
	{
		if (!IsPractice)
		{
			Achievement.UnlockDifficulty(Game.Difficulty);

			// No deaths needs difficulty 2 or higher; no bombs needs difficulty 3 or higher.
			if (Game.ScoreManager.DeathCount == 0 && Game.Difficulty >= 2)
			{
				Achievement.dont_get_hit.Unlock();
			}

			if (Game.ScoreManager.BombCount == 0 && Game.Difficulty >= 3)
			{
				Achievement.dont_use_bombs.Unlock();
			}
		}
	}

	private void ShowResults()
	{
		// Requires an active object named GameGUI carrying a GameMenu.
		GameMenu gameMenu = GameObject.Find("GameGUI").GetComponent<GameMenu>();

		if (Game.Level.IsPractice)
		{
			gameMenu.LevelCompleteMenu.gameObject.SetActive(true);
		}
		else if (Game.DemoBuild)
		{
			gameMenu.LevelDemoCompleteMenu.gameObject.SetActive(true);
		}
		else
		{
			// Outside practice and demo builds, finishing the run loads the Final scene instead of
			// a menu.
			LevelLoader.LoadLevel("Final");
		}
	}


	private IEnumerator BossExplosion()
	{
		Game.Music.Stop();
		DanceManAnimator.Main.BPM = 0;
		Object[] enemies = FindObjectsOfType(typeof(Boss));
		iTween.ShakePosition(Camera.main.gameObject, Vector3.one * 10, 5f);

		foreach (Object enemy in enemies)
		{
			(enemy as Boss).GetComponent<Enemy>().SetHealthType(HealthType.OnBackground);
		}

		// Twenty blasts 0.1 s apart, about two seconds, each on a random boss.
		for (int i = 0; i < 20; i++)
		{
			Enemy enemy = (enemies.GetRandomElement<Object>() as Boss).GetComponent<Enemy>();

			BoxCollider 	imgCollider = enemy.Image.GetComponent<BoxCollider>();
			Vector3 		size = imgCollider.size;

			Vector3 bossPosition = imgCollider.center + enemy.transform.position;
			// Random.Range over ±size then halved keeps blasts within the collider's box, e.g.
			// size.x 200 gives offsets in -100..100.
			Vector3 explosionPosition = bossPosition +
				new Vector3(Random.Range(-size.x, size.x) / 2f,
							Random.Range(-size.y, size.y) / 2f);

			Instantiate(Explosion, explosionPosition, Quaternion.identity);
			if (!IsPractice)
			{
				// Coins per blast grow with the stage index: stage 2 drops 3 coins of value 5, so
				// 60 coins over the 20 blasts.
				int coinCount = Game.Level.CurrentLevel + 1;
				for (int j = 0; j < coinCount; j++)
				{
					GameObject coin = Instantiate(this.Coin, explosionPosition + (Vector3)H.RandomVector2(20), Quaternion.identity) as GameObject;
					coin.GetComponent<Coin>().SetValue(5);
				}
			}

			// Sound on every third blast, i = 0, 3, ..., 18, so 7 times.
			if (i % 3 == 0)
			{
				Game.Sound.PlayRandomSound(SoundType.GameExplosion0,
													SoundType.GameExplosion1,
													SoundType.GameExplosion2,
													SoundType.GameExplosion3);
			}
			yield return new WaitForSeconds(0.1f);
		}

		Game.Sound.PlaySound(SoundType.GameBossExplosion);

		NEvent.Dispatch(Game.GameObject, new StarSpeedEvent(1, Color.white, 1));

		foreach (Object enemy in enemies)
		{
			Destroy((enemy as Boss).gameObject);
		}

		yield return new WaitForSeconds(3f);
	}

	private IEnumerator GoToNextLevel()
	{

		// Only raises the saved max; replaying an earlier stage leaves it as is.
		CurrentLevel++;
		int maxLevel = GetMaxUnlockedLevel(Game.Difficulty);
		if (maxLevel < CurrentLevel)
		{
			SetMaxUnlockedLevel(Game.Difficulty, CurrentLevel);
		}
		// CurrentLevel now equal to the stage count means the last stage was just cleared.
		if (CurrentLevel == LevelScripts.Length)
		{
			TestAchievements();
			SubmitScore();
			ShowResults();
		}
		else
		{

			BossHealthBar.Main.SetMax(1000000);
			BossHealthBar.Main.Show(false);
			LevelParserV3.LevelPlayer.Main.StartCoroutine(LevelParserV3.LevelPlayer.Main.LoadCurrentLevel());
		}
        
        yield break;
    }

	private void RemoveAllBullets()
	{
		foreach (var bullet in Game.ParticleBullets.GetBullets())
		{
			if (bullet != null)
			{
				bullet.Kill();
			}
		}
		Object[] enemies = FindObjectsOfType(typeof(Enemy));
		foreach (Object enemy in enemies)
		{
			if ((enemy as Enemy).HealthType != HealthType.Boss)
			{
				Destroy((enemy as Enemy).gameObject);
			}
		}
	}
}

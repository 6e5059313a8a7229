using System.Collections;
using UnityEngine;

namespace LevelParserV3
{
	/// <summary>
	/// Creates the chosen ship and plays the current stage: its track, banner, boss, dancer and
	/// script; wins when a stage without a boss ends its track or when the boss bar is empty.
	/// </summary>
	public class LevelPlayer : MonoBehaviour
	{
		public static LevelPlayer Main;

		public bool LevelLaunched { get; set; }
		public bool FirstMusicLap { get; private set; }

		private float _musicTime;

		public bool IsBoss
		{
			get
			{
				int level = Game.Level.CurrentLevel;
				return level < Game.Level.Bosses.Length && Game.Level.Bosses[level] != null;
			}
		}

		private void Awake()
		{
			Main = this;
			Instantiate(Game.Upgrade.CurrentShip.Prefab);
		}

		private void Start()
		{
			if (Game.Tutorial == null)
			{
				StartCoroutine(LoadCurrentLevel());
			}
		}

		public IEnumerator LoadCurrentLevel()
		{
			LevelScript script = Game.Level.CurrentLevelScript;
			yield return StartCoroutine(Game.Music.MusicList.GetByName(script.MusicName));
			Game.Music.Play(Game.Music.MusicList.LoadedMusic, IsBoss);
			FirstMusicLap = true;
			_musicTime = 0;
			Instantiate(Game.Level.NextLevelBanner);
			if (IsBoss)
			{
				Instantiate(Game.Level.Bosses[Game.Level.CurrentLevel]);
			}
			DanceManAnimator.Main.BPM = script.Tempo;
			DanceManAnimator.Main.CurrentMovement = (DanceManMovement)(Game.Level.CurrentLevel % 7 + 1);
			script.Launch();
			LevelLaunched = true;
		}

		private void Update()
		{
			if (!LevelLaunched)
			{
				return;
			}
			if (Game.Music.Source.time < _musicTime)
			{
				FirstMusicLap = false;
			}
			_musicTime = Game.Music.Source.time;
			Game.Level.CurrentLevelScript.Play(Time.deltaTime);
			if (IsBoss ? BossHealthBar.Main.Current <= 0 : !Game.Music.Source.isPlaying)
			{
				Game.Level.Win();
			}
		}
	}
}

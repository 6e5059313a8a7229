using LevelControllerPackage;
using UnityEngine;

namespace LevelParserV3
{
	/// <summary>
	/// A stage: the name of its music track and its tempo in beats per minute, and the one plain
	/// pattern that every stage plays on those beats while LevelPlayer keeps it launched.
	/// </summary>
	public abstract class LevelScript
	{
		public static float ar
		{
			get { return Game.AspectDelta; }
		}

		public static float shw
		{
			get { return 320 * ar; }
		}

		public string MusicName;
		public float Tempo;

		private float _time;
		private int _beat;

		protected LevelScript(string musicName, float tempo)
		{
			MusicName = musicName;
			Tempo = tempo;
		}

		public void Launch()
		{
			_time = 0;
			_beat = 0;
		}

		/// <summary>
		/// Every fourth beat an enemy comes down across the field and leaves it in eight beats, every
		/// other beat each enemy (a boss too) fires at the ship, and every sixteenth a laser stands for
		/// two beats.
		/// </summary>
		public void Play(float deltaTime)
		{
			float beatTime = 60 / Tempo;
			for (_time += deltaTime; _time >= beatTime; _time -= beatTime)
			{
				_beat++;
				if (_beat % 4 == 0)
				{
					float x = Random.Range(60 - shw, shw - 60);
					Enemy enemy = Game.Level.SpawnEnemy().SetPosition(x, 300, 0).SetImage((EnemyImage)(_beat / 4 % 3));
					iTween.MoveTo(enemy.gameObject, iTween.Hash("position", new Vector3(x, -350), "time", 8 * beatTime, "easetype", iTween.EaseType.linear));
					Object.Destroy(enemy.gameObject, 8 * beatTime);
				}
				if (_beat % 2 == 1)
				{
					foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>())
					{
						Vector3 position = enemy.transform.position, velocity = (Game.Player.Ship.transform.position - position).normalized * 200;
						Game.ParticleBullets.SpawnUnusedParticle("Enemy").SetPosition(position.x, position.y).SetVelocity(velocity.x, velocity.y).SetType(ParticleBulletType.Small);
					}
				}
				if (_beat % 16 == 8)
				{
					Laser laser = Game.Level.CreateLaser();
					laser.transform.position = new Vector3(Random.Range(60 - shw, shw - 60), 0);
					Object.Destroy(laser.gameObject, 2 * beatTime);
				}
			}
		}
	}
}

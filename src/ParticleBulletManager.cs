using System.Collections.Generic;
using UnityEngine;
using LevelParserV3;

/// <summary>
/// Pools the particle bullets, moves the alive ones each frame, hands them to the ship's hit test
/// and removes those past the field.
/// </summary>
public class ParticleBulletManager : MonoBehaviour
{
	private const float FieldMargin = 60;
	private const float FieldHalfHeight = 300;

	/// <summary>
	/// Hit radius of each ParticleBulletType, in its order.
	/// </summary>
	private static readonly float[] HitRadius = { 3, 5, 8, 12 };

	private readonly List<ParticleBullet> _bullets = new List<ParticleBullet>();

	public ParticleBullet SpawnUnusedParticle(string tag)
	{
		ParticleBullet bullet = _bullets.Find(b => !b.IsAlive);
		if (bullet == null)
		{
			bullet = new ParticleBullet();
			_bullets.Add(bullet);
		}
		return bullet.Spawn();
	}

	/// <summary>
	/// A copy of the alive bullets, so killing them during the walk is safe.
	/// </summary>
	public IEnumerable<ParticleBullet> GetBullets()
	{
		return _bullets.FindAll(b => b.IsAlive);
	}

	public bool TestHit(ParticleBullet bullet, Vector3 point)
	{
		return (bullet.TRSPosition - (Vector2)point).magnitude < HitRadius[(int)bullet.Type];
	}

	public void DestroyAllBullets(bool showEffect)
	{
		foreach (ParticleBullet bullet in GetBullets())
		{
			if (!bullet.Indestructable)
			{
				bullet.Kill();
			}
		}
	}

	private void Update()
	{
		foreach (ParticleBullet bullet in GetBullets())
		{
			bullet.Move(Time.deltaTime);
			if (Game.Player.Health != null)
			{
				Game.Player.Health.OnBulletUpdate(bullet);
			}
			if (Mathf.Abs(bullet.TRSPosition.x) > LevelScript.shw + FieldMargin || Mathf.Abs(bullet.TRSPosition.y) > FieldHalfHeight)
			{
				bullet.Kill();
			}
		}
	}
}

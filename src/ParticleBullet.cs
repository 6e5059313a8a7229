using UnityEngine;

/// <summary>
/// A pooled enemy bullet, moved and tested by ParticleBulletManager; the setters chain.
/// </summary>
public class ParticleBullet
{
	private Vector2 _position;
	private Vector2 _velocity;

	public ParticleBulletType Type { get; private set; }
	public bool Indestructable { get; set; }
	public bool IsGrazed { get; set; }
	public bool IsAlive { get; private set; }

	public Vector2 TRSPosition
	{
		get { return _position; }
	}

	public Vector2 TransformPosition
	{
		get { return _position; }
	}

	/// <summary>
	/// Marks the bullet alive with a blank state: still, smallest, white.
	/// </summary>
	public ParticleBullet Spawn()
	{
		IsAlive = true;
		IsGrazed = false;
		Indestructable = false;
		return SetPosition(0, 0).SetVelocity(0, 0).SetBehaviour(ParticleBulletBehaviour.Cartesian).SetType(ParticleBulletType.Smallest).SetColor(Color.white);
	}

	public ParticleBullet SetPosition(float x, float y)
	{
		_position = new Vector2(x, y);
		return this;
	}

	public ParticleBullet SetVelocity(float x, float y)
	{
		_velocity = new Vector2(x, y);
		return this;
	}

	public ParticleBullet SetBehaviour(ParticleBulletBehaviour behaviour)
	{
		return this;
	}

	public ParticleBullet SetType(ParticleBulletType type)
	{
		Type = type;
		return this;
	}

	public ParticleBullet SetColor(Color color)
	{
		return this;
	}

	public void Move(float deltaTime)
	{
		_position += _velocity * deltaTime;
	}

	public void Kill()
	{
		IsAlive = false;
	}
}

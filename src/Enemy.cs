using UnityEngine;
using LevelControllerPackage;

/// <summary>
/// An enemy's root, holding its Rigidbody, Health and awards; Image is the child with its
/// BoxCollider and sprite.
/// </summary>
public class Enemy : MonoBehaviour
{
	public GameObject Image;

	public HealthType HealthType { get; private set; }

	public Enemy Clone()
	{
		return Instantiate(this);
	}

	public Enemy SetPosition(float x, float y, float z)
	{
		transform.position = new Vector3(x, y, z);
		return this;
	}

	public Enemy SetImage(EnemyImage image)
	{
		Image.GetComponent<tk2dSprite>().SetSprite(image.ToString());
		return this;
	}

	public Enemy SetHealth(int health)
	{
		GetComponent<Health>().Max = health;
		GetComponent<Health>().Current = health;
		return this;
	}

	public Enemy SetKillAward(int count)
	{
		GetComponent<KillAward>().Count = count;
		return this;
	}

	public Enemy SetHealthType(HealthType healthType)
	{
		HealthType = healthType;
		return this;
	}

	/// <summary>
	/// A destroyed enemy compares equal to null, so it reads as dead.
	/// </summary>
	public bool IsAlive()
	{
		return this != null && GetComponent<Health>().Current > 0;
	}
}

using UnityEngine;
using LevelControllerPackage;

/// <summary>
/// An enemy's health, taking HitEvent damage on its root; a boss's damage goes to the boss bar,
/// and an enemy on the background takes none.
/// </summary>
public class Health : MonoBehaviour
{
	public int Max;

	public int Current { get; set; }

	public bool AsBoss
	{
		get { return GetComponent<Enemy>().HealthType == HealthType.Boss; }
	}

	private void Awake()
	{
		Current = Max;
	}

	private void OnEnable()
	{
		NEvent.AddListener<HitEvent>(gameObject, OnHit);
	}

	private void OnDisable()
	{
		NEvent.RemoveListener<HitEvent>(gameObject, OnHit);
	}

	private void OnHit(HitEvent hitEvent)
	{
		if (Current == 0 || GetComponent<Enemy>().HealthType == HealthType.OnBackground)
		{
			return;
		}
		DamageAward damageAward = GetComponent<DamageAward>();
		if (damageAward != null)
		{
			damageAward.AddDamage(hitEvent.Damage);
		}
		if (AsBoss)
		{
			BossHealthBar.Main.Hit(hitEvent.Damage);
			return;
		}
		Current = Mathf.Max(0, Current - hitEvent.Damage);
		if (Current == 0)
		{
			Instantiate(Game.Level.Explosion, transform.position, Quaternion.identity);
			GetComponent<KillAward>().Drop();
			Destroy(gameObject);
		}
	}
}

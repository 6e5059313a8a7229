/*
 * Moves a projectile along its facing, optionally steering it toward the nearest target, and
 * destroys it after LifeTime seconds. A trigger with a body on a Target layer damages that body
 * through HitEvent, unless the bullet has a splash radius; in that case Die damages each target
 * body within the radius. The bullet dies on the first hit unless MoveThroughTarget is set, and
 * Die also plays a BurstBullet effect when one is attached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Bullet : MonoBehaviour
{
	[SerializeField] 
	private float Speed;
	
	[SerializeField] 
	public int Power;
	
	[SerializeField] 
	public int BossPower;
	
	[SerializeField] 
	private LayerMask Target;
	
	[SerializeField] 
	private GameObject HitEffectPrefab;
	
	[SerializeField] 
	private GameObject DamageEffectPrefab;
	
	[SerializeField] 
	private float SplashRadius;
	
	[SerializeField] 
	private float LifeTime;
	
	[SerializeField] 
	private bool MoveThroughTarget;
	
	[SerializeField] 
	private float MaxHoming;
	
	/// <summary>
	/// This records each rigidbody's GameObject already damaged, so piercing hits and splash damage
	/// strike each target only once.
	/// </summary>
	private bool _isDead = false;
	private List<GameObject> _hitedEnemies = new List<GameObject>();

	private IEnumerator Start()
	{
		GetComponent<Rigidbody>().velocity = H.PolarVector2(Speed, transform.rotation.eulerAngles.z + 90);
		float elapsedLifeTime = 0;
		// Lifetime uses scaled deltaTime, so it pauses with Time.timeScale. Homing runs only when
		// MaxHoming is above 0.01.
		while (elapsedLifeTime < LifeTime)
		{
			if (MaxHoming > 0.01f)
			{
				TurnToNearestTarget();
			}
			elapsedLifeTime += Time.deltaTime;
			yield return null;
		}
		
		Destroy(gameObject);
	}
	
	private void TurnToNearestTarget()
	{	
		// When no target exists, the bullet aims at this point far above the origin and so turns
		// upward.
		var nearestTarget = Vector3.up * 20000;
		float minDistance = float.MaxValue;
		
		// A sphere of radius 20000 at the origin takes in effectively all targets. Squared
		// distances are enough to find the nearest one.
		var hitColliders = Physics.OverlapSphere(Vector3.zero, 20000, Target);
		foreach (Collider collider in hitColliders)
		{
			float sqrDistance = (transform.position - collider.attachedRigidbody.transform.position).sqrMagnitude;
			if (sqrDistance < minDistance)
			{
				minDistance = sqrDistance;
				nearestTarget = collider.attachedRigidbody.transform.position;
			}
		}
		
		// The bullet turns at most MaxHoming degrees per second, and then its velocity is reset to
		// match the new facing.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, 
		                                              Quaternion.Euler(
			0, 
			0, 
			H.VectorAngle(nearestTarget - transform.position) - 90),
		                                              MaxHoming * Time.deltaTime);
		GetComponent<Rigidbody>().velocity = transform.up * Speed;
	}
	
	private void OnTriggerEnter(Collider other)
	{
		// Destroy takes effect only at the end of the frame, so this flag blocks further triggers
		// from the same frame.
		if (_isDead) return;
		
		if (other.attachedRigidbody == null) return;
		
		if (0 != (Target & 1 << other.gameObject.layer))
		{
			if (SplashRadius <= 0 && !_hitedEnemies.Contains(other.attachedRigidbody.gameObject))
			{
				_hitedEnemies.Add(other.attachedRigidbody.gameObject);
				ApplyDamageOnTarget(other.attachedRigidbody.gameObject);
			}
			if (!MoveThroughTarget)
			{
				Die();
			}
		}
	}
	
	private void ApplyDamageOnTarget(GameObject target)
	{
		// BossPower replaces Power against a Boss when it is non-zero. The weapons level scales
		// damage from 1x to 2x: Power 10 at level 3 of 6 gives 15, and the int cast truncates.
		float damage = (target.GetComponent<Boss>() != null && BossPower != 0) ? BossPower : Power;
		damage *= Mathf.Lerp(1, 2, (Game.Upgrade.CurrentShip.WeaponsLevel / (float)Game.Upgrade.CurrentShip.MaxUpgradeLevel));
		NEvent.Dispatch(target, new HitEvent((int)damage, transform.position));
		ShowEffect(target.transform.position, DamageEffectPrefab);
	}
		
	private void ShowEffect(Vector3 position, GameObject EffectPrefab)
	{
		if (EffectPrefab != null)
		{
			var effect = Instantiate(EffectPrefab);
			// Vector3.back moves the effect one unit toward negative z.
			effect.transform.position = position + Vector3.back;
		}
	}
	
	private void Die()
	{
		_isDead = true;
		
		if (SplashRadius != 0)
		{	
			var hitColliders = Physics.OverlapSphere(transform.position, SplashRadius, Target);
			foreach (Collider collider in hitColliders)
			{
				// An enemy with several colliders in the radius is damaged once.
				if (!_hitedEnemies.Contains(collider.attachedRigidbody.gameObject))
				{
					_hitedEnemies.Add(collider.attachedRigidbody.gameObject);
					ApplyDamageOnTarget(collider.attachedRigidbody.gameObject);
				}
			}
		}
		
		ShowEffect(transform.position, HitEffectPrefab);

		if (GetComponent<BurstBullet>() != null)
		{
			GetComponent<BurstBullet>().ShowEffect();
		}
		
		Destroy(gameObject);
	}
}

using UnityEngine;

/// <summary>
/// The ship's gun: fires BulletPrefab every FireInterval seconds while the ship shoots in a
/// launched stage, or while the tutorial lets it.
/// </summary>
public class Gun : MonoBehaviour
{
	public Bullet BulletPrefab;
	public float FireInterval;

	private float _cooldown;

	private void Update()
	{
		_cooldown -= Time.deltaTime;
		bool isShooting = Game.Tutorial != null
			? Game.Tutorial.IsShooting
			: Game.Player.Ship.IsShooting && LevelParserV3.LevelPlayer.Main.LevelLaunched;
		if (isShooting && _cooldown <= 0)
		{
			_cooldown = FireInterval;
			Instantiate(BulletPrefab, transform.position, transform.rotation);
		}
	}
}

using UnityEngine;
using LevelControllerPackage;

/// <summary>
/// Marks a boss: its damage goes to the boss bar, which it fills and shows.
/// </summary>
public class Boss : MonoBehaviour
{
	private void Start()
	{
		GetComponent<Enemy>().SetHealthType(HealthType.Boss);
		BossHealthBar.Main.SetMax(GetComponent<Health>().Max);
		BossHealthBar.Main.Show(true);
	}
}

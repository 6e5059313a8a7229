/*
 * Normal takes damage, Boss damage goes to the boss bar, OnBackground takes none.
 */
namespace LevelControllerPackage
{
	public enum HealthType
	{
		Normal,
		Boss,
		OnBackground
	}
}

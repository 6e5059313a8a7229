/// <summary>
/// Platform rules read from Game.CurrentPlatform: the mobile platforms show ads, sell coins and
/// charge three times the upgrade prices; PC keeps the 4:3 field.
/// </summary>
public static class PlatformManager
{
	public static bool Advertising
	{
		get { return Game.CurrentPlatform != GamePlatform.PC; }
	}

	public static bool InApp
	{
		get { return Game.CurrentPlatform != GamePlatform.PC; }
	}

	public static int CostMultiplier
	{
		get { return Game.CurrentPlatform == GamePlatform.PC ? 1 : 3; }
	}

	public static bool Force4x3Aspect
	{
		get { return Game.CurrentPlatform == GamePlatform.PC; }
	}
}

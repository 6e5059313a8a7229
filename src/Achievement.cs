/// <summary>
/// The IDs must match the ones configured in the game services.
/// </summary>
public class Achievement
{
	/// <summary>
	/// The string passed to the game service when unlocking.
	/// </summary>
	public readonly string Id;

	/// <summary>
	/// The constructor is private, so the static fields below are the only instances.
	/// </summary>
	private Achievement(string id)
	{
		Id = id;
	}

	/// <summary>
	/// Each Id is the same text as its field name.
	/// </summary>
	public static readonly Achievement win_boss_before_loop = new Achievement("win_boss_before_loop");
	public static readonly Achievement dont_get_hit = new Achievement("dont_get_hit");
	public static readonly Achievement dont_use_bombs = new Achievement("dont_use_bombs");
	public static readonly Achievement unlock_all_ships = new Achievement("unlock_all_ships");
	public static readonly Achievement upgrade_ship = new Achievement("upgrade_ship");
	public static readonly Achievement upgrade_all_ships = new Achievement("upgrade_all_ships");
	public static readonly Achievement beat_casual = new Achievement("beat_casual");
	public static readonly Achievement beat_normal = new Achievement("beat_normal");
	public static readonly Achievement beat_hard = new Achievement("beat_hard");
	public static readonly Achievement beat_badass = new Achievement("beat_badass");

	/// <summary>
	/// Forwards Id to the UM_GameServiceManager singleton instance.
	/// </summary>
	public void Unlock()
	{
		SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement(Id);
	}

	/// <summary>
	/// Difficulties 1 to 4 map to beat_casual through beat_badass; any other value unlocks nothing.
	/// </summary>
	public static void UnlockDifficulty(int difficulty)
	{
		// For example 0 or 5 matches no case, so nothing is unlocked.
		switch (difficulty)
		{
		case 1:
			beat_casual.Unlock();
			break;

		case 2:
			beat_normal.Unlock();
			break;

		case 3:
			beat_hard.Unlock();
			break;

		case 4:
			beat_badass.Unlock();
			break;
		}
	}
}

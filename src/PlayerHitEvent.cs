/// <summary>
/// ScoreManager counts each dispatch as one death in DeathCount.
/// </summary>
public class PlayerHitEvent
{
	public static readonly PlayerHitEvent E = new PlayerHitEvent();
}

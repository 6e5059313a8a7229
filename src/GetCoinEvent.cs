/// <summary>
/// ScoreManager adds one score point for each of these it receives.
/// </summary>
public class GetCoinEvent
{
	public static readonly GetCoinEvent E = new GetCoinEvent();
}

/// <summary>
/// ScoreManager counts each dispatch as one graze and one score point.
/// </summary>
public class GrazeEvent
{
	public static readonly GrazeEvent E = new GrazeEvent();
}

/// <summary>
/// Has no data, so the one shared instance E can be dispatched each time.
/// </summary>
public class GetBonusEvent
{
	public static readonly GetBonusEvent E = new GetBonusEvent();
}

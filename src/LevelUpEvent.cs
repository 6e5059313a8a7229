/// <summary>
/// Carries the UpgradeType given when the event is built.
/// </summary>
public class LevelUpEvent
{
	public UpgradeType Type;

	public LevelUpEvent(UpgradeType type)
	{
		Type = type;
	}
}

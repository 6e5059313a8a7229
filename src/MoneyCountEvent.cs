/// <summary>
/// Carries the coin balance, which MoneyText shows as its text.
/// </summary>
public class MoneyCountEvent
{
	public int Count;

	public MoneyCountEvent(int count)
	{
		Count = count;
	}
}

/// <summary>
/// Has no fields, so only its type tells it apart from other events.
/// </summary>
public class DifficultyChangeEvent
{
}

/// <summary>
/// Names the sound sets for game, tutorial and menu; Game is zero.
/// </summary>
public enum SoundCollectionType
{
	Game,
	Tutorial,
	Menu
}

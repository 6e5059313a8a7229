/// <summary>
/// The character's faces; each name is its sprite in the dialog.
/// </summary>
public enum TutorialCharacterImage
{
	Usual,
	Scared,
	Question,
	Scientist,
	Akward,
	Gold,
	Rambo,
	Strong
}

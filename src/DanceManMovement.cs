/// <summary>
/// Dancer moves; LevelPlayer sets level % 7 + 1, so level 9 gives Dance3.
/// </summary>
public enum DanceManMovement
{
	None = 0,
	Dance1,
	Dance2,
	Dance3,
	Dance4,
	Dance5,
	Dance6,
	Dance7
}

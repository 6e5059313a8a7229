/// <summary>
/// Enemy sprite names; LevelScript picks beat / 4 % 3, so beat 4 gives Enemy2.
/// </summary>
public enum EnemyImage
{
	Enemy1,
	Enemy2,
	Enemy3
}

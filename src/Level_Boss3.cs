/*
 * Stage on the Boss3 track at 120 BPM: a beat every 0.5 s.
 */
namespace LevelParserV3
{
	public class Level_Boss3 : LevelScript
	{
		public Level_Boss3() : base("Boss3", 120)
		{
		}
	}
}

/*
 * Stage on the LucidDreams track at 120 BPM with LevelScript's shared pattern.
 */
namespace LevelParserV3
{
	public class Level_LucidDreams : LevelScript
	{
		public Level_LucidDreams() : base("LucidDreams", 120)
		{
		}
	}
}

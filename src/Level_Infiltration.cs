/*
 * Stage on the Infiltration track; enemies cross in 8 beats, 4 s.
 */
namespace LevelParserV3
{
	public class Level_Infiltration : LevelScript
	{
		public Level_Infiltration() : base("Infiltration", 120)
		{
		}
	}
}

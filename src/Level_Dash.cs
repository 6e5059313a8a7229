/*
 * Stage on the Dash track at 120 BPM, a laser every 8 s.
 */
namespace LevelParserV3
{
	public class Level_Dash : LevelScript
	{
		public Level_Dash() : base("Dash", 120)
		{
		}
	}
}

/*
 * Stage on the StreetWise track at 120 BPM, the shared LevelScript pattern.
 */
namespace LevelParserV3
{
	public class Level_StreetWise : LevelScript
	{
		public Level_StreetWise() : base("StreetWise", 120)
		{
		}
	}
}

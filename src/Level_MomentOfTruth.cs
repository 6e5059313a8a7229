/*
 * Stage on the MomentOfTruth track; lasers stand two beats, 1 s each.
 */
namespace LevelParserV3
{
	public class Level_MomentOfTruth : LevelScript
	{
		public Level_MomentOfTruth() : base("MomentOfTruth", 120)
		{
		}
	}
}

/*
 * Stage on the BossEwj track; 120 BPM brings an enemy every 2 s.
 */
namespace LevelParserV3
{
	public class Level_BossEwj : LevelScript
	{
		public Level_BossEwj() : base("BossEwj", 120)
		{
		}
	}
}

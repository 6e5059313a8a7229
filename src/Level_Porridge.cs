/*
 * Stage on the Porridge track; enemies fire every other beat, each second.
 */
namespace LevelParserV3
{
	public class Level_Porridge : LevelScript
	{
		public Level_Porridge() : base("Porridge", 120)
		{
		}
	}
}

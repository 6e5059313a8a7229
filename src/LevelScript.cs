namespace LevelParserV3
{
	/// <summary>
	/// A stage: the name of its music track and its tempo in beats per minute.
	/// </summary>
	public abstract class LevelScript
	{
		public static float ar
		{
			get { return Game.AspectDelta; }
		}

		public static float shw
		{
			get { return 320 * ar; }
		}

		public string MusicName;
		public float Tempo;

		protected LevelScript(string musicName, float tempo)
		{
			MusicName = musicName;
			Tempo = tempo;
		}
	}
}

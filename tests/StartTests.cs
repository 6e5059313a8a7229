using System;
using System.IO;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TypedLinesRunFramesInspectObjectsAndTheScreenshotKeyWritesAnImage()
	{
		Scenes.Boot("Game", "--dev");
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			Type("wait 1", "inspect Game", "key S");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("MoneyManager: Current=0", output.ToString());
		Assert.Contains("LevelManager: FirstTimePlay=True", output.ToString());
		byte[] png = File.ReadAllBytes("Screenshot.png");
		Assert.Equal(640 * 4, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
	}
}

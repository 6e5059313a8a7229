using System;
using System.IO;
using UnityEngine;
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

	[Fact]
	public void AStartWithNoSceneNamedOpensTheTutorialOnTheFirstPlayAndGameAfterIt()
	{
		Scenes.Boot();
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Game.Level.FirstTimePlay = false;
		Host.Reset();
		Scenes.Boot();
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void TheTutorialInRussianReachesItsFirstQuestion()
	{
		Scenes.Boot("Tutorial", "--language", "rus");
		Type("wait 3", "press", "wait 0.1", "release", "wait 1", "press", "wait 0.1", "release", "wait 6.5");
		Assert.True(Object("Yes").activeInHierarchy);
		Assert.Equal("WasThatClear_Text_rus", Object("Text").GetComponent<tk2dTextMesh>().text);
	}
}

/*
 * Checks which scene a start with no scene name opens, and that the Russian tutorial reaches its
 * first question.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void AStartWithNoSceneNamedOpensTheTutorialOnTheFirstPlayAndGameAfterIt()
	{
		Scenes.Boot();
		Assert.Equal("Tutorial", Application.loadedLevelName);
		// Once FirstTimePlay is false, a start with no scene goes to Game.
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

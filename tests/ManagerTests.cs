using UnityEngine;
using Xunit;

public class ManagerTests : GameTest
{
	[Fact]
	public void CoinsEarnedWithTheCheatKeyAreSavedAndReadBackOnTheNextStart()
	{
		Scenes.Boot("Game", "--dev");
		Type("key M", "key M");
		Assert.Equal(2000, Game.Money.Current);
		Host.Reset();
		Scenes.Boot("Game");
		Type("key M", "wait 0.1");
		Assert.Equal(2000, Game.Money.Current);
	}
}

/*
 * Drives the booted game through typed commands to check the scene fade, the stage banner, the OMG
 * effect and what leaving a stage tears down. Each assertion follows fixed waits, so it depends on
 * the total time typed before it.
 */
using System.Linq;
using MiratraTweenEngine;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest
{
	[Fact]
	public void LoadingASceneFadesTheScreenOutLoadsItAndFadesBackIn()
	{
		Scenes.Boot("Game");
		tk2dSprite fader = Object("Fader").GetComponent<tk2dSprite>();
		Type("wait 0.2", "load Final", "wait 0.3");
		// 0.3 s into the load the fader is at 0.6 alpha and Final is not in the scene yet. It
		// appears during the next 0.3 s, while the fader is still mostly opaque.
		Assert.Equal(0.6f, fader.color.a, 2);
		Assert.DoesNotContain(Host.SceneObjects, g => g.name == "Final");
		Type("wait 0.3");
		Assert.Contains(Host.SceneObjects, g => g.name == "Final");
		Assert.True(fader.color.a > 0.5f);
		Type("wait 1");
		Assert.Equal(0f, fader.color.a);
	}

	[Fact]
	public void TheStageBannerPlaysForwardThenBackwardsAndGoes()
	{
		// Lengthens the first stage's track from the 2 s written by GameTest to 6 s, so the 4.8 s
		// of waits below all fall within it.
		WriteWav("Infiltration", 6, 0);
		Scenes.Boot("Game");
		Type("wait 2.9");
		GameObject banner = Object("NextLevelBanner(Clone)");
		FlashSprite flash = banner.GetComponent<FlashSprite>();
		tk2dSprite stage = banner.GetComponentsInChildren<tk2dSprite>().Single();
		Assert.True(flash.FPS > 0 && flash.Finished());
		Assert.Equal(1f, stage.color.a);
		Type("wait 0.7");
		Assert.True(flash.FPS < 0 && !flash.Finished());
		Assert.Equal(0f, stage.color.a);
		Type("wait 1");
		Assert.True(flash.Finished() && banner);
		Type("wait 0.2");
		// A destroyed Unity object converts to false.
		Assert.False(banner);
	}

	[Fact]
	public void OmgFollowsTheShipAndGoesWhenItsAnimationIsFinished()
	{
		Scenes.Boot("Game");
		GameObject omg = UnityEngine.Object.Instantiate(Game.Level.OMG);
		Type("mouse 320 240", "press", "wait 0.1", "mouse 400 300", "wait 0.5");
		Transform ship = Game.Player.Ship.transform;
		Assert.NotEqual(new Vector3(0, -150, 0), ship.position);
		Assert.Equal(ship.position + new Vector3(0, 60, 0), omg.transform.position);
		Assert.True(omg.activeSelf);
		Type("wait 0.8");
		Assert.False(omg.activeSelf);
		Type("wait 2.5");
		Assert.False(omg);
	}

	[Fact]
	public void LeavingAStageStopsItsTweensAndRemovesItsListeners()
	{
		Scenes.Boot("Game");
		int calls = 0;
		MiratraTween.Tween(Object("Stars").transform, new TweenSettings<float> { Duration = 1, LoopCount = -1, OnExecute = v => calls++ });
		Type("load Final", "wait 1");
		int after = calls;
		NEvent.Dispatch(Game.GameObject, new BombEvent());
		Type("wait 0.1");
		Assert.Equal(after, calls);
		Assert.DoesNotContain(Host.SceneObjects, g => g.name == "Bomb(Clone)");
	}
}

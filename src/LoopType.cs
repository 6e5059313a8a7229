/*
 * Chosen per tween in TweenSettings.LoopType; Restart is zero, the default.
 */
namespace MiratraTweenEngine
{
	public enum LoopType
	{
		Restart,
		PingPong
	}
}

// Stands in for NGUI's AnimationOrTween namespace (src only names it in a using).
namespace AnimationOrTween
{
	public enum Direction { }
}

/*
 * The signature every Ease method fits: progress 0..1 in, eased 0..1 out.
 */
namespace MiratraTweenEngine
{
	public delegate float EasingFunction(float t);
}

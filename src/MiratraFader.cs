/*
 * Keeps one fader alive across scene loads and reachable through Instance. FadeIn and FadeOut both
 * tween the sprite's alpha from whatever it is now, toward 1 or 0, over DefaultFadeTime after the
 * given delay, in scaled or real time.
 */
using MiratraTweenEngine;
using UnityEngine;

/// <summary>
/// A full-screen sprite kept across loads: FadeIn covers the screen, FadeOut reveals it.
/// </summary>
public class MiratraFader : MonoBehaviour
{
	public static MiratraFader Instance;

	public tk2dSprite Sprite;
	public float DefaultFadeTime;

	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void FadeIn(float delay, bool ignoreTimeScale)
	{
		Fade(1f, delay, ignoreTimeScale);
	}

	public void FadeOut(float delay, bool ignoreTimeScale)
	{
		Fade(0f, delay, ignoreTimeScale);
	}

	private void Fade(float alpha, float delay, bool ignoreTimeScale)
	{
		MiratraTween.TweenAlpha(Sprite, new TweenSettings<float> { StartValue = Sprite.color.a, EndValue = alpha, Duration = DefaultFadeTime, Delay = delay, IgnoreTimeScale = ignoreTimeScale });
	}
}

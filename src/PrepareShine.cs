/*
 * Coroutine that follows a tutorial animation: when Animator reaches frames 9, 29 and 55, it plays
 * a sound and shows Shine1, Shine2 or Shine3 in turn. Each shine hides itself when its own
 * animation completes. Once Animator reaches its last frame, the coroutine raises OnComplete and
 * deactivates its own object.
 */
using System;
using System.Collections;
using UnityEngine;

public class PrepareShine : MonoBehaviour 
{
    public tk2dSpriteAnimator Animator;

    public tk2dSpriteAnimator Shine1;
    public tk2dSpriteAnimator Shine2;
    public tk2dSpriteAnimator Shine3;

    public event Action OnComplete = null;
	// Use this for initialization
	IEnumerator Start () 
    {
        // The check is once per frame, and the condition holds once the frame reaches or passes
        // the threshold, so a skipped frame still triggers.
        while (Animator.CurrentFrame < 9)
            yield return null;
        Game.Sound.PlaySound(SoundType.TutorialHead);
        Shine1.gameObject.SetActive(true);
        Shine1.AnimationCompleted += (animator, clip) =>
                                    {
                                        Shine1.gameObject.SetActive(false);
                                    };

        while (Animator.CurrentFrame < 29)
        {
            yield return null;
        }
        Game.Sound.PlaySound(SoundType.TutorialBelt);
        Shine2.gameObject.SetActive(true);
        Shine2.AnimationCompleted += (animator, clip) =>
                                    {
                                        Shine2.gameObject.SetActive(false);
                                    };

        while (Animator.CurrentFrame < 55)
        {
            yield return null;
        }
        Game.Sound.PlaySound(SoundType.TutorialWeapon);
        Shine3.gameObject.SetActive(true);
        Shine3.AnimationCompleted += (animator, clip) =>
                                    {
                                        Shine3.gameObject.SetActive(false);
                                    };

        // Waits for the last frame index; a 70-frame clip ends at index 69.
        while (Animator.CurrentFrame < Animator.CurrentClip.frames.Length - 1)
        {
            yield return null;
        }
        if (OnComplete != null)
            OnComplete();

        gameObject.SetActive(false);
	}
}

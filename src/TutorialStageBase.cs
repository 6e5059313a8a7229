/*
 * Shared coroutine helpers for tutorial stages: a wait in unscaled time and thin wrappers over the
 * dialog's wait enumerators.
 */
using System.Collections;
using UnityEngine;

public class TutorialStageBase : MonoBehaviour {
    protected IEnumerator WaitForUnscaledSeconds(float time)
    {
        // Uses unscaledTime, so the wait keeps running when timeScale is zero. A time of 2 started
        // at unscaledTime 10 ends at 12.
        float endTime = time + Time.unscaledTime;
        while (Time.unscaledTime < endTime)
        {
            yield return null;
        }
    }

    protected static IEnumerator WaitDialog()
    {
        return Tutorial.Dialog.WaitForComplete();
    }

    protected static IEnumerator WaitType()
    {
        return Tutorial.Dialog.WaitForType();
    }
}

/*
 * Runs the opening tutorial stage as a chain of coroutines. Start waits two unscaled seconds and
 * plays the greeting and get-ready dialogs, then starts ShowManual. ShowManual fades the manual
 * in, reveals its popups on a timer, fades it out and starts AskIfAllClear. AskIfAllClear waits
 * only for the question to finish typing, then shows the Yes and No buttons. ContinueClick
 * advances to the next stage, and SkipClick runs ByeBye, which marks the tutorial as skipped and
 * completes it.
 */
using System.Collections;
using MiratraTweenEngine;
using UnityEngine;

public class TutorialStage1 : TutorialStageBase {
    [SerializeField]
    private GameObject Fade;
    [SerializeField]
    private GameObject Manual;
    [SerializeField]
    private GameObject[] Popups;
    [SerializeField]
    private float[] PopupsTime;
    [SerializeField]
    private GameObject Yes;
    [SerializeField]
    private GameObject No;
    [SerializeField]
    private LocalizedText Greeting_Text;
    [SerializeField]
    private LocalizedText GetReady_Text;
    [SerializeField]
    private LocalizedText WasThatClear_Text;
    [SerializeField]
    private LocalizedText OkByeBye_Text;

    public void ContinueClick()
    {
        // Both buttons are hidden before acting, so neither can be used again once a choice is
        // made.
        this.Yes.SetActive(false);
        this.No.SetActive(false);
        Tutorial.Main.GoToNextStage();
    }

    private IEnumerator AskIfAllClear()
    {
        Tutorial.ShowDialog(this.WasThatClear_Text, TutorialCharacterImage.Question, false, false);
        yield return base.StartCoroutine(TutorialStageBase.WaitType());
        this.Yes.SetActive(true);
        this.No.SetActive(true);
        yield break;
    }

    private IEnumerator ByeBye()
    {
        Tutorial.ShowDialog(this.OkByeBye_Text, TutorialCharacterImage.Scientist, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        Tutorial.IsTutorialSkiped = true;
        Tutorial.Main.Complete();
        yield break;
    }

    private IEnumerator ShowManual()
    {
        // The fade covers the screen over 0.3 s and the manual is switched on underneath it. A
        // second tween, starting from full alpha, then uncovers the screen, so the swap itself is
        // never seen.
        this.Fade.SetActive(true);
        MiratraTween.TweenAlpha(Fade, new TweenSettings<float> { EndValue = 1f, Duration = 0.3f });
        yield return base.StartCoroutine(WaitForUnscaledSeconds(0.3f));
        MiratraTween.TweenAlpha(Fade, new TweenSettings<float> { StartValue = 1f, Duration = 0.3f });
        this.Manual.SetActive(true);
        yield return base.StartCoroutine(WaitForUnscaledSeconds(0.3f));
        this.Fade.SetActive(false);
        for (int i = 0; i < PopupsTime.Length; i++)
        {
            yield return base.StartCoroutine(WaitForUnscaledSeconds(this.PopupsTime[i]));
            this.Popups[i].SetActive(true);
        }
        yield return base.StartCoroutine(WaitForUnscaledSeconds(1f));
        this.Fade.SetActive(true);
        MiratraTween.TweenAlpha(Fade, new TweenSettings<float> { EndValue = 1f, Duration = 0.3f });
        yield return base.StartCoroutine(WaitForUnscaledSeconds(0.3f));
        MiratraTween.TweenAlpha(Fade, new TweenSettings<float> { StartValue = 1f, Duration = 0.3f });
        this.Manual.SetActive(false);
        yield return base.StartCoroutine(WaitForUnscaledSeconds(0.3f));
        this.Fade.SetActive(false);
        base.StartCoroutine(AskIfAllClear());
        yield break;
    }

    private IEnumerator Start()
    {
        yield return base.StartCoroutine(WaitForUnscaledSeconds(2f));
        Tutorial.ShowDialog(this.Greeting_Text, TutorialCharacterImage.Usual, false, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        Tutorial.ShowDialog(this.GetReady_Text, TutorialCharacterImage.Scared, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        base.StartCoroutine(ShowManual());
        yield break;
    }

    public void SkipClick()
    {
        this.Yes.SetActive(false);
        this.No.SetActive(false);
        base.StartCoroutine(ByeBye());
    }

}

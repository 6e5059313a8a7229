/*
 * Teaches the active skill. Start fills the skill's energy, shows the skill-bar hint during the
 * first dialog, then spawns 90 bullets at once and shows the focus object. Seven scaled seconds
 * after the ready dialog, it clears all bullets, forces the focus to speed up and hides it. The
 * thank-you dialog is tracked in three phases. The heart and the HeartBeat sound loop start when
 * typing ends, stop when the dialog hides, and the stage advances once the dialog completes.
 */
using System.Collections;
using UnityEngine;
using System;

public class TutorialStage6 : TutorialStageBase
{
    [SerializeField]
    private LocalizedText OneMoreTrick_Text;
    [SerializeField]
    private LocalizedText Activate_Text;
    [SerializeField]
    private LocalizedText Ready_Text;
    [SerializeField]
    private LocalizedText ThankYou_Text;

    [SerializeField]
    private GameObject SkillBarHint;

    [SerializeField]
    private GameObject Heart;

    public IEnumerator Start()
    {
        // With full energy, the skill can be activated right away.
        Game.Player.Ship.ActiveSkill.Energy = Game.Player.Ship.ActiveSkill.MaxEnergy;
        Tutorial.ShowDialog(OneMoreTrick_Text, TutorialCharacterImage.Scientist, false, true);
        // The hint appears 2.5 unscaled seconds into the first dialog, not after it ends.
        yield return StartCoroutine(WaitForUnscaledSeconds(2.5f));

        SkillBarHint.SetActive(true);
        yield return StartCoroutine(WaitDialog());

        SkillBarHint.SetActive(false);

        Tutorial.ShowDialog(Activate_Text, TutorialCharacterImage.Usual, true, true);
        yield return StartCoroutine(WaitDialog());

        GenerateBullets();
        yield return new WaitForSeconds(1f);

        Game.Player.Focus.gameObject.SetActive(true);
        Tutorial.ShowDialog(Ready_Text, TutorialCharacterImage.Rambo, true, true);
        yield return StartCoroutine(WaitDialog());
        yield return new WaitForSeconds(7f);

        Game.ParticleBullets.DestroyAllBullets(true);
        Game.Player.Focus.ForceSpeedUp();
        yield return new WaitForSeconds(1f);
        Game.Player.Focus.gameObject.SetActive(false);

        Tutorial.ShowDialog(ThankYou_Text, TutorialCharacterImage.Usual, true, true);
        yield return StartCoroutine(Tutorial.Dialog.WaitForType());
        Heart.SetActive(true);
        // Started and stopped by name, because StopCoroutine with a string only halts coroutines
        // that were started with that string.
        StartCoroutine("HeartBeat");
        yield return StartCoroutine(Tutorial.Dialog.WaitForHide());
        Heart.BroadcastMessage("Hide");
        StopCoroutine("HeartBeat");
        yield return StartCoroutine(Tutorial.Dialog.WaitForComplete());

        Tutorial.Main.GoToNextStage();

        yield break;
    }

    IEnumerator HeartBeat()
    {
        // The first beat comes after 0.4 s, then one beat every 0.8 s of unscaled time until the
        // coroutine is stopped.
        yield return StartCoroutine(WaitForUnscaledSeconds(0.4f));
        while (true)
        {
            Game.Sound.PlaySound(SoundType.TutorialHeartBeat);
            yield return StartCoroutine(WaitForUnscaledSeconds(0.8f));
        }
    }

    private void GenerateBullets()
    {
        Array bulletTypes = Enum.GetValues(typeof(ParticleBulletType));
        for (int i = 0; i < 90; ++i)
        {
            ParticleBullet bullet = Game.ParticleBullets.SpawnUnusedParticle(string.Empty);
            // Spawns across x -440..440 at downward speeds of 40 to 70, all in a single frame.
            bullet.SetPosition(UnityEngine.Random.Range(-440f, 440f), UnityEngine.Random.Range(150f, 270f)).
                SetBehaviour(ParticleBulletBehaviour.Cartesian).
                SetVelocity(0f, UnityEngine.Random.Range(-40f, -70f)).
                SetType((ParticleBulletType)bulletTypes.GetValue(UnityEngine.Random.Range(0, bulletTypes.Length))).
                SetColor(UnityEngine.Random.Range(0, 2) == 1 ? Color.red : Color.magenta);
        }
    }
}

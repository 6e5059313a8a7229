/*
 * Teaches the bomb. Start shows the ready dialog and starts an endless bullet swarm by name. After
 * the quick dialog it grants one bomb, shows the focus object, subscribes to BombEvent and
 * PlayerHitEvent, and shows the bomb hint three unscaled seconds later. Each hit restores one
 * health. A bomb starts AfterBomb, which removes the listeners, stops the swarm, waits two seconds
 * and shows the closing dialog before advancing.
 */
using System;
using System.Collections;
using UnityEngine;

public class TutorialStage3 : TutorialStageBase
{
    [SerializeField]
    private GameObject BombCountLabel;
    [SerializeField]
    private GameObject BombUseHint;

    [SerializeField]
    private LocalizedText Ready_Text;
    [SerializeField]
    private LocalizedText Quick_Text;
    [SerializeField]
    private LocalizedText HelpsALot_Text;

    private IEnumerator AfterBomb()
    {
        // The listeners are removed before the two-second wait, so another BombEvent during the
        // wait does not start a second AfterBomb.
        base.StopCoroutine("Start");
        BombUseHint.SetActive(false);
        NEvent.RemoveListener<BombEvent>(Game.GameObject, new MiratraEventDispatcher.EventDelegate<BombEvent>(UseBombEvent));
        NEvent.RemoveListener<PlayerHitEvent>(Game.GameObject, new MiratraEventDispatcher.EventDelegate<PlayerHitEvent>(OnPlayerHit));
        base.StopCoroutine("GenerateBulletSwarm");
        yield return new WaitForSeconds(2f);
        Game.Player.Focus.gameObject.SetActive(false);
        BombCountLabel.SetActive(true);
        Tutorial.ShowDialog(HelpsALot_Text, TutorialCharacterImage.Akward, false, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        BombCountLabel.SetActive(false);
        Tutorial.Main.GoToNextStage();
        yield break;
    }

    private IEnumerator GenerateBulletSwarm()
    {
        Array bulletTypes = Enum.GetValues(typeof(ParticleBulletType));
        while (true)
        {
            Game.Sound.PlaySound(SoundType.TutorialBulletAppear);
            ParticleBullet bullet = Game.ParticleBullets.SpawnUnusedParticle(string.Empty);
            // x is random in -350..350 scaled by ar, y is random in 150..270, and the downward
            // speed is 25 to 50. The type can be any enum value because the integer Random.Range
            // excludes its upper bound. The color is red or magenta with equal odds.
            bullet.SetPosition(UnityEngine.Random.Range(-350f, 350f) * LevelParserV3.LevelScript.ar, UnityEngine.Random.Range(150f, 270f)).
                SetBehaviour(ParticleBulletBehaviour.Cartesian).
                SetVelocity(0f, UnityEngine.Random.Range(-25f, -50f)).
                SetType((ParticleBulletType)bulletTypes.GetValue(UnityEngine.Random.Range(0, bulletTypes.Length))).
                SetColor(UnityEngine.Random.Range(0, 2) == 1 ? Color.red : Color.magenta);
            // Spawns one bullet every 0.03 scaled seconds, at most one per frame, until AfterBomb
            // stops the coroutine by name.
            yield return new WaitForSeconds(0.03f);
        }
    }

    private IEnumerator Start()
    {
        Tutorial.ShowDialog(Ready_Text, TutorialCharacterImage.Rambo, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        base.StartCoroutine("GenerateBulletSwarm");
        yield return new WaitForSeconds(2f);
        Tutorial.ShowDialog(Quick_Text, TutorialCharacterImage.Scared, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        Game.Player.Ship.BombCount++;
        Game.Player.Focus.gameObject.SetActive(true);
        NEvent.AddListener<BombEvent>(Game.GameObject, new MiratraEventDispatcher.EventDelegate<BombEvent>(UseBombEvent));
        NEvent.AddListener<PlayerHitEvent>(Game.GameObject, new MiratraEventDispatcher.EventDelegate<PlayerHitEvent>(OnPlayerHit));
        yield return base.StartCoroutine(WaitForUnscaledSeconds(3f));
        BombUseHint.SetActive(true);
    }

    private void UseBombEvent(BombEvent bombEvent)
    {
        base.StartCoroutine("AfterBomb");
    }

    private void OnPlayerHit(PlayerHitEvent playerHitEvent)
    {
        Game.Player.Health.Replenish(1);
    }
}

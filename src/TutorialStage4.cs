/*
 * Introduces an enemy and coins. Start shows the first dialog, activates the PrepareShine object
 * and runs AfterPrepare when it raises OnComplete. AfterPrepare plays the boss fly-in and fly-out,
 * then spawns one enemy. Shooting stays on from the finish-him dialog until two unscaled seconds
 * after the enemy dies. The dropped coins are made to drift slowly, and the stage waits for them
 * before advancing. The collect-for-you dialog appears only if coins remain.
 */
using System.Collections;
using MiratraTweenEngine;
using UnityEngine;

public class TutorialStage4 : TutorialStageBase {
    [SerializeField] private tk2dSprite BossImage;
    [SerializeField]
    private LocalizedText FirstEnemy_Text;
    [SerializeField]
    private LocalizedText NONONO_Text;
    [SerializeField]
    private LocalizedText FinishHim_Text;
    [SerializeField]
    private LocalizedText OhCoin_Text;
    [SerializeField]
    private LocalizedText LetMeCollect_Text;
    [SerializeField]
    private LocalizedText Nice_Text;
    [SerializeField] private PrepareShine Prepare;

    private IEnumerator AfterPrepare()
    {
        yield return base.StartCoroutine(AppearBoss());
        Tutorial.ShowDialog(NONONO_Text, TutorialCharacterImage.Scared, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        yield return base.StartCoroutine(HideBoss());
        Enemy enemy = EnemyAppear();
        // Matches the 3.5 s iTween move in EnemyAppear, so the dialog appears once the enemy
        // reaches its position.
        yield return new WaitForSeconds(3.5f);
        Tutorial.ShowDialog(FinishHim_Text, TutorialCharacterImage.Strong, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        Tutorial.Main.IsShooting = true;
        yield return base.StartCoroutine(WaitEnemyKill(enemy));
        SlowDownCoins();
        yield return base.StartCoroutine(WaitForUnscaledSeconds(2f));
        Tutorial.Main.IsShooting = false;
        Tutorial.ShowDialog(OhCoin_Text, TutorialCharacterImage.Scared, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        yield return base.StartCoroutine(WaitForCoins());
        Coin[] coins = FindObjectsOfType<Coin>();
        if (coins.Length != 0)
        {
            Tutorial.ShowDialog(LetMeCollect_Text, TutorialCharacterImage.Akward, false, true);
            yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        }
        Tutorial.Main.GoToNextStage();
        yield break;
    }

    private IEnumerator AppearBoss()
    {
        // Takes 6.5 scaled seconds in total. After a 1 s delay, the parent tweens linearly from y
        // 350 to 130 over 3.5 s. The OMG object spawns 1.5 s into the tween, followed by 4 s more
        // of waiting.
        yield return new WaitForSeconds(1f);
        BossImage.transform.parent.gameObject.SetActive(true);
        this.BossImage.SetSprite("super_enemy_evil");
        BossImage.transform.parent.position = new Vector3(0, 350f);
        MiratraTween.TweenPosition(BossImage.transform.parent, new TweenSettings<Vector3> { StartValue = BossImage.transform.position, EndValue = new Vector3(0f, 130f), Duration = 3.5f, Easing = Ease.Linear });
        yield return new WaitForSeconds(1.5f);
        Instantiate(Game.Level.OMG);
        yield return new WaitForSeconds(4f);
        yield break;
    }

    private IEnumerator HideBoss()
    {
        Game.Sound.PlaySound(SoundType.TutorialBossHide);
        this.BossImage.SetSprite("super_enemy_sad");
        // Moves the parent back to y 350 over 3.5 s and waits the same time before deactivating
        // it.
        MiratraTween.TweenPosition(BossImage.transform.parent, new TweenSettings<Vector3> { StartValue = BossImage.transform.position, EndValue = new Vector3(0f, 350f), Duration = 3.5f, Easing = Ease.Linear });
        yield return new WaitForSeconds(3.5f);
        BossImage.transform.parent.gameObject.SetActive(false);
        yield break;
    }

    private IEnumerator Start()
    {
        Tutorial.ShowDialog(this.FirstEnemy_Text, TutorialCharacterImage.Rambo, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        this.Prepare.gameObject.SetActive(true);
        // The handler is added after activation. AfterPrepare runs once for each time OnComplete
        // is raised.
        this.Prepare.OnComplete += delegate
        {
            base.StartCoroutine(AfterPrepare());
        };
        yield break;
    }

    private IEnumerator WaitForCoins()
    {
        float startTime = Time.time;
        Coin[] coins = FindObjectsOfType<Coin>();
        int coinCount = coins.Length;
        // Ends after 7 scaled seconds, or once every coin found on entry has been destroyed, since
        // a destroyed Unity object compares equal to null. Example: with 5 coins and 3 collected,
        // coinCount is 2, so the loop continues. Coins spawned after entry are not counted.
        while (Time.time - startTime < 7f && coinCount != 0)
        {
            yield return null;

            coinCount = 0;
            foreach (Coin coin in coins)
            {
                if (coin != null)
                {
                    coinCount++;
                }
            }
        }
    }

    private void SlowDownCoins()
    {
        Coin[] coins = FindObjectsOfType<Coin>();
        foreach (Coin c in coins)
        {
            // Gravity is replaced by a constant downward force of 30, so every Coin must carry
            // both a Rigidbody and a ConstantForce.
            c.GetComponent<Rigidbody>().useGravity = false;
            c.GetComponent<Rigidbody>().GetComponent<ConstantForce>().force = new Vector3(0, -30f);
        }
    }

    private IEnumerator WaitEnemyKill(Enemy enemy)
    {
        while (enemy.IsAlive())
        {
            yield return null;
        }
        yield break;
    }
    private Enemy EnemyAppear()
    {
        Enemy enemy = Game.Level.SpawnEnemy();
        // The enemy spawns at y 350 with 900 health and a kill award of 19. Its bonuses are
        // disabled and its DamageAward is removed, then it moves linearly to y 170 over 3.5 s.
        enemy.SetPosition(0, 350f, 0f).SetImage(EnemyImage.Enemy2).SetHealth(900).SetKillAward(19);
        enemy.GetComponent<KillAward>().DisableBonuses();
        Destroy(enemy.GetComponent<DamageAward>());
        iTween.MoveTo(enemy.gameObject, iTween.Hash("position", new Vector3(0f, 170f), "time", 3.5f, "easetype", iTween.EaseType.linear));
        return enemy;
    }

}

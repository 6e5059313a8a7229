/*
 * Teaches movement and dodging. Start shows the tap-to-move dialog and runs TryingToMove, which
 * waits for an unbroken hold of the mouse button, shows the star award and starts AvoidBullet by
 * name. AvoidBullet drops one bullet with hit testing off while it is pointed out, then listens
 * for PlayerHitEvent. A hit runs OnPlayerHit, which stops AvoidBullet or AfterHit and restarts
 * AfterHit with a fresh bullet. Whichever coroutine sees its bullet fall below -250 unregisters
 * the listener and starts ThatWasClose, which highlights the hitbox and advances to the next
 * stage.
 */
using System.Collections;
using MiratraTweenEngine;
using UnityEngine;

public class TutorialStage2 : TutorialStageBase
{
    public GameObject BulletHighlight;
    public GameObject HitboxHighlight;
    public GameObject Stars;

    [SerializeField]
    private LocalizedText TapToMove_Text;
    [SerializeField]
    private LocalizedText StarAward_Text;
    [SerializeField]
    private LocalizedText ItsABullet_Text;
    [SerializeField]
    private LocalizedText Ups_Text;
    [SerializeField]
    private LocalizedText ThatWasClose_Text;
    [SerializeField]
    private LocalizedText Hitbox_Text;

    /// <summary>
    /// Seconds of continuous holding that TryingToMove requires. Releasing the button resets the
    /// count to zero.
    /// </summary>
    public float TryMoveTime = 2f;

    private IEnumerator AfterHit()
    {
        // Scaled wait of the shield time plus half a second before the lesson retries with a new
        // bullet.
        yield return new WaitForSeconds(Game.Player.Health.ShieldTime + 0.5f);
        Tutorial.ShowDialog(Ups_Text, TutorialCharacterImage.Akward, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        ParticleBullet bullet = CreateBullet();
        while (bullet.TransformPosition.y > -250f)
        {
            yield return null;
        }
        NEvent.RemoveListener<PlayerHitEvent>(Game.GameObject, new MiratraEventDispatcher.EventDelegate<PlayerHitEvent>(OnPlayerHit));
        base.StartCoroutine(ThatWasClose());
    }

    private IEnumerator AvoidBullet()
    {
        ParticleBullet bullet = CreateBullet();

        // Hit testing stays off while the bullet is highlighted and explained, so it cannot hit
        // the player before the hit listener is registered.
        Game.Player.Health.HitTestEnabled = false;
        yield return new WaitForSeconds(2.5f);
        BulletHighlight.SetActive(true);
        BulletHighlight.transform.position = bullet.TransformPosition - (Vector2)Camera.main.transform.localPosition;
        BulletHighlight.transform.SetZLocalPosition(-10f);
        Tutorial.ShowDialog(ItsABullet_Text, TutorialCharacterImage.Scared, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        BulletHighlight.SetActive(false);
        Game.Player.Health.HitTestEnabled = true;
        NEvent.AddListener<PlayerHitEvent>(Game.GameObject, new MiratraEventDispatcher.EventDelegate<PlayerHitEvent>(OnPlayerHit));

        // -250 is 480 units below the spawn height of 230. This loop ends only if no hit stopped
        // the coroutine first.
        while (bullet.TransformPosition.y > -250f)
        {
            yield return null;
        }
        NEvent.RemoveListener<PlayerHitEvent>(Game.GameObject, new MiratraEventDispatcher.EventDelegate<PlayerHitEvent>(OnPlayerHit));
        base.StartCoroutine(ThatWasClose());
        yield break;
    }

    private ParticleBullet CreateBullet()
    {
        Game.Sound.PlaySound(SoundType.TutorialBulletAppear);
        ParticleBullet bullet = Game.ParticleBullets.SpawnUnusedParticle(string.Empty);
        // Spawns at a random x between -185 and 185 and height 230, with velocity (0, -100), the
        // smallest type and red color.
        bullet.SetPosition(UnityEngine.Random.Range(-185f, 185f), 230f).
                SetBehaviour(ParticleBulletBehaviour.Cartesian).
                SetVelocity(0f, -100f).
                SetType(ParticleBulletType.Smallest).
                SetColor(Color.red);

        return bullet;
    }

    private void OnPlayerHit(PlayerHitEvent playerHitEvent)
    {
        Game.Player.Health.Replenish(1);
        // Both coroutines can be stopped by name because each is started with its string name.
        // Restarting AfterHit on every hit makes the player retry until a bullet passes.
        base.StopCoroutine("AvoidBullet");
        base.StopCoroutine("AfterHit");
        base.StartCoroutine("AfterHit");
    }

    private IEnumerator Start()
    {
        Tutorial.ShowDialog(this.TapToMove_Text, TutorialCharacterImage.Usual, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        base.StartCoroutine(TryingToMove());
    }

    private IEnumerator ThatWasClose()
    {
        Tutorial.ShowDialog(this.ThatWasClose_Text, TutorialCharacterImage.Usual, false, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        HitboxHighlight.SetActive(true);
        HitboxHighlight.transform.position = Game.Player.Ship.transform.position - Camera.main.transform.localPosition;
        HitboxHighlight.transform.SetZLocalPosition(-10f);
        Tutorial.ShowDialog(Hitbox_Text, TutorialCharacterImage.Usual, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        HitboxHighlight.SetActive(false);
        Tutorial.Main.GoToNextStage();
        yield break;
    }

    private IEnumerator TryingToMove()
    {
        float actualHoldTime = 0f;
        // Example with TryMoveTime 2: holding for 1.5 s and then releasing resets the count to 0,
        // so only an unbroken 2 s hold passes. The count uses scaled deltaTime.
        while (actualHoldTime < TryMoveTime)
        {
            if (Input.GetMouseButton(0))
            {
                actualHoldTime += Time.deltaTime;
            }
            else
            {
                actualHoldTime = 0f;
            }
            yield return null;
        }
        Stars.SetActive(true);
        yield return base.StartCoroutine(WaitForUnscaledSeconds(4f));
        // After 4 unscaled seconds, the stars rise 30 units over 0.5 s, ignoring time scale.
        MiratraTween.TweenPosition(Stars.transform, new TweenSettings<Vector3> { StartValue = Stars.transform.position, EndValue = Stars.transform.position + Vector3.up * 30f, Duration = 0.5f, IgnoreTimeScale = true });
        foreach (Transform child in Stars.transform)
        {
            tk2dSprite sprite = child.GetComponent<tk2dSprite>();
            // Every child sprite except Flash and Back fades out from full alpha. Back is sent a
            // Hide message instead.
            if (sprite != null && sprite.name != "Flash" && sprite.name != "Back")
            {
                MiratraTween.TweenAlpha(sprite, new TweenSettings<float> { StartValue = 1f, Duration = 0.5f, IgnoreTimeScale = true });
            }
            if (sprite != null && sprite.name == "Back")
            {
                sprite.SendMessage("Hide");
            }
        }
        yield return base.StartCoroutine(WaitForUnscaledSeconds(1f));
        Tutorial.ShowDialog(this.StarAward_Text, TutorialCharacterImage.Gold, true, true);
        yield return base.StartCoroutine(TutorialStageBase.WaitDialog());
        // Started by name so that OnPlayerHit can stop it with StopCoroutine("AvoidBullet").
        base.StartCoroutine("AvoidBullet");
        yield break;
    }
}

/*
 * Deals continuous damage to anything on the Target layers while it stays inside this trigger, and
 * scales that damage with the ship's weapon upgrade level. After a set number of kills it restores
 * one health point and plays the vampire effect. FixedUpdate clears the hit glow each physics
 * step, and a trigger contact sets it again, so Update shows the glow only while something is
 * being hit.
 */
using UnityEngine;

public class CloseCombatSkill : MonoBehaviour
{
    public LayerMask Target;
    public float DPS;
    public float BossDPS;
    public GameObject HealthBonusPrefabs;
    public int KillsBetweenBonus;
    public GameObject HitShine;
    public GameObject Shine;
    public tk2dSpriteAnimator VampireAnimation;
    private bool _isHitShineVisible;
    /// <summary>
    /// Static, so the count is shared by every instance and kept between enables.
    /// </summary>
    private static int _enemiesDestroyed;

    void OnEnable()
    {
        MiratraTweenEngine.MiratraTween.Tween(transform, new MiratraTweenEngine.TweenSettings<float>
        {
            StartValue = 0.7f,
            EndValue = 1f,
            Easing = new MiratraTweenEngine.EasingFunction(MiratraTweenEngine.Ease.Linear),
            Duration = .1f,
            OnExecute = value => HitShine.transform.localScale = Vector3.one * value,
            LoopCount = -1,
            LoopType = MiratraTweenEngine.LoopType.PingPong
        });
    }

    void OnEnemyDestroy()
    {
        _enemiesDestroyed++;
        if (_enemiesDestroyed >= KillsBetweenBonus)
        {
            // Subtracting rather than zeroing keeps any surplus kills toward the next bonus.
            _enemiesDestroyed -= KillsBetweenBonus;
            VampireAnimation.Play();
            Game.Sound.PlaySound(SoundType.GameVampire);
            Game.Player.Health.Replenish(1);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (0 != (Target & (1 << other.gameObject.layer)))
        {
            _isHitShineVisible = true;
            var isBossOrSubBoss = other.attachedRigidbody.gameObject.GetComponent<Boss>() != null;
            // The multiplier runs from 1 at weapon level 0 to 2 at max level. For example, level 2
            // of 4 gives 1.5 times the base rate. The float cast avoids integer division.
            var dps = (isBossOrSubBoss ? BossDPS : DPS) * Mathf.Lerp(1.0f, 2.0f, (float)Game.Upgrade.CurrentShip.WeaponsLevel / Game.Upgrade.CurrentShip.MaxUpgradeLevel);
            // Damage per frame is cast to int, so the fraction is dropped: dps 150 at 60 fps sends
            // 2 per frame.
            NEvent.Dispatch(other.attachedRigidbody.gameObject, new HitEvent((int)(dps * Time.deltaTime), transform.position));
            var hp = other.attachedRigidbody.GetComponent<Health>();
            // Counts a kill only for enabled, non-boss targets whose health has reached zero.
            if (hp.enabled && !hp.AsBoss && hp.Current == 0)
            {
                OnEnemyDestroy();
            }
        }
    }

    void Update()
    {
        Shine.SetActive(LevelParserV3.LevelPlayer.Main.LevelLaunched);
        HitShine.SetActive(_isHitShineVisible);
    }

    void FixedUpdate()
    {
        _isHitShineVisible = false;
    }
}

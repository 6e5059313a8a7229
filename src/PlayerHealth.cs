/*
 * Holds the player's hit points and a temporary invulnerability shield. Damage arrives from
 * bullets passed to OnBulletUpdate and from a laser raycast in Update. Each landed hit costs a
 * point and starts a shield that grows and fades over ShieldTime. While the shield is up, OnHit
 * ignores hits and nearby bullets are destroyed. Close misses mark a bullet as grazed and raise a
 * graze event once per bullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public float EvadeChance;
    public bool IsShielded { get; private set; }

    [SerializeField] private float HitShakeAmount;
    [SerializeField] private float ShakeTime;
    [SerializeField] private float MaxShieldSize;
    public float ShieldTime;
    [SerializeField] private float ShieldGrowTime;
    public tk2dSprite ShieldImage;
    public ParticleSystem HitEffect;
    public AnimationCurve ShieldSizeCurve;
    public bool HitTestEnabled { get; set; }
    public float GrazeDistance;
    public GameObject GrazeEffectPrefab;
    private int _current, _max;

    public int Current
    {
        get { return _current; }
    }

    public int Max
    {
        get { return _max; }

        set
        {
            _max = value;
            // Replenish(0) clamps current down to the new max; at zero health it changes nothing.
            Replenish(0);
        }
    }

    private float _shieldSize;

    private void Awake()
    {
        ResetToStartValues();
        Game.Player.Health = this;
    }

    public void ResetToStartValues()
    {
        // For example, HealthLevel 2 gives max 6 and current 3, while level 0 gives max 2 and
        // current 2.
        _max = (Game.Upgrade.CurrentShip.HealthLevel + 1) * 2;
        _current = Game.Upgrade.CurrentShip.HealthLevel == 0 ? 2 : (Game.Upgrade.CurrentShip.HealthLevel + 1);
        HitTestEnabled = true;
    }

    public void Replenish(int amount)
    {
        // Health at zero is not raised, so replenishing cannot revive the player.
        if (_current == 0) return;
        _current += amount;
        if(_current > _max) _current = _max;
    }

    private void Update()
    {
        // The ray runs along +z from 100 units behind the ship, so any laser collider overlapping
        // the ship's x/y position registers a hit.
        if (!IsShielded && HitTestEnabled && Physics.Raycast(transform.position - Vector3.forward * 100, Vector3.forward, 1000, 1 << LayerMask.NameToLayer("Laser")))
            CustomCoroutinePerformer.PerformCoroutine(this, OnHit());
    }

    public void OnBulletUpdate(ParticleBullet bullet)
    {
        var distanceSqr = (bullet.TRSPosition - (Vector2)transform.position).sqrMagnitude;
        if (IsShielded)
        {
            // The kill radius is half the shield size, compared as squares: size 40 destroys
            // bullets within 20 units.
            if (_current > 0 && distanceSqr < (_shieldSize * _shieldSize / 4f) && !bullet.Indestructable)
                bullet.Kill();
        }
        else if (HitTestEnabled && Game.ParticleBullets.TestHit(bullet, transform.position))
        {
            if(!bullet.Indestructable)
                bullet.Kill();
            CustomCoroutinePerformer.PerformCoroutine(this, OnHit());
        }
        else if (!bullet.IsGrazed && distanceSqr < (GrazeDistance * GrazeDistance) && LevelParserV3.LevelPlayer.Main.LevelLaunched)
        {
            bullet.IsGrazed = true;
            NEvent.Dispatch(Game.GameObject, GrazeEvent.E);
            if (GrazeEffectPrefab != null)
            {
                Game.Sound.PlaySound(SoundType.GameGraze);
                Instantiate(GrazeEffectPrefab, bullet.TransformPosition, Quaternion.identity);
            }
        }
    }

    private IEnumerator OnHit()
    {
        if (Game.Cheat.ObserverBuild)
            yield break;

        if (IsShielded)
            yield break;

        if (_current == 0)
            yield break;

        // A hit lands when the roll exceeds EvadeChance, so EvadeChance 0.2 evades about one hit
        // in five.
        if (Random.Range(0, 1f) > EvadeChance)
        {
            Game.Sound.PlaySound(SoundType.GameGetHit);
            if (!Game.Cheat.InfiniteHealth)
                _current--;
            NEvent.Dispatch(Game.GameObject, PlayerHitEvent.E);
            // Every landed hit raises the shield, which blocks further hits until ResetShield
            // runs.
            UseShield();
        }
        else
        {
            Debug.Log("Evade");
        }
    }

    public void UseShield(bool isSkill = false)
    {
        if (IsShielded)
            return;

        IsShielded = true;

        if (!isSkill && Game.Cheat.ShakeOnHit && _current != 0)
            iTween.ShakePosition(Camera.main.gameObject, iTween.Hash(
                            "amount", new Vector3(HitShakeAmount, HitShakeAmount),
                            "time", ShakeTime,
                            "ignoretimescale", true));
        StopCoroutine("Shield");
        // At zero health the shield is hidden and reset at once, so IsShielded drops back to false
        // right away.
        if (_current == 0)
        {
            ShieldImage.GetComponent<Renderer>().enabled = false;
            ResetShield();
        }
        else
        {
            ShieldImage.GetComponent<Renderer>().enabled = true;
            if (!isSkill)
                HitEffect.Emit(50);
            // Started by name so StopCoroutine("Shield") can stop it.
            StartCoroutine("Shield");
        }
    }

    IEnumerator Shield()
    {
        var currentTime = Time.time;
        var startTime = Time.time;
        var previousTime = Time.time;

        // Elapsed time is summed from scaled frame gaps and only while timeScale is nonzero.
        while(currentTime < startTime + ShieldTime) {

            if(Time.timeScale != 0) {
                currentTime += Time.time - previousTime;
                // t goes from 0 to 1 and alpha falls as 1 - t²: halfway, t is 0.5 and alpha is
                // 0.75.
                var t = (currentTime - startTime) / ShieldTime;

                ChangeShieldSize(ShieldSizeCurve.Evaluate(t) * MaxShieldSize);
                ChangeShieldAlpha(easeInQuad(1, 0, t));
            }

            previousTime = Time.time;
            yield return null;
        }

        ResetShield();
    }

    private float easeOutQuart (float start, float end, float value)
    {
        value--;
        end -= start;
        return -end * (value * value * value * value * value * value - 1) + start;
    }

    private float easeInQuad (float start, float end, float value)
    {
        end -= start;
        return end * value * value + start;
    }

    private void ResetShield()
    {
        ChangeShieldSize(0);
        // This is the only place IsShielded becomes false, so hits resume only after the shield
        // ends.
        IsShielded = false;
    }

    private void ChangeShieldAlpha(float alpha)
    {
        ShieldImage.color = ShieldImage.color.WithAlpha(alpha);
    }

    private void ChangeShieldSize(float size)
    {
        _shieldSize = size;
        ShieldImage.transform.localScale = new Vector3(_shieldSize, _shieldSize, _shieldSize);
    }

    private void OnDrawGizmos()
    {
        // Draws the graze radius in the editor.
        UnityEngine.Gizmos.DrawWireSphere(transform.position, GrazeDistance);
    }
}

/*
 * Drives a slow-motion focus mode. While the player is not holding the screen, time scale eases
 * toward a slow target and a skill and bomb menu appears. Holding the screen away from any button
 * eases time back to full speed and slides the panels out. Time scale always blends toward
 * TargetSpeed times the difficulty speed, and a fade overlay darkens as time slows. The skill and
 * bomb handlers force full speed until the next press and release.
 */
using System.Collections;
using UnityEngine;

public class FocusMenu : MonoBehaviour
{
    public float TargetSpeed;
    public float Acceleration;
    public tk2dSprite Fade;
    public GameObject MenuHolder;
    public tk2dSprite SkillButton;
    public tk2dSprite BombButton;
    public GameObject BombPanel;
    public GameObject SkillPanel;
    public GameObject TapText;
    public tk2dSpriteAnimator BombPanelIcon;
    /// <summary>
    /// TargetSpeed is compared to this value by equality, so it must only ever be assigned from
    /// this constant or 1.
    /// </summary>
    private const float SlowSpeed = 0.1f;
    /// <summary>
    /// Positive after a forced speed-up. A new press resets it to zero and it only decreases while
    /// held, so just a release after a fresh press can slow time again.
    /// </summary>
    private float _forcedSpeedUp = 1f;
    private bool _isAnimating;
    /// <summary>
    /// Unscaled time of the last slowdown; Update shows the menu 0.75 s after it.
    /// </summary>
    private float _slowDownTime;
    private Vector3 _skillPanelPosition, _bombPanelPosition;

    private void Start()
    {
        TargetSpeed = 1;
        Game.Player.Focus = this;
        _skillPanelPosition = SkillPanel.transform.localPosition;
        _bombPanelPosition = BombPanel.transform.localPosition;
    }

    public void FastCurrentToTarget() {
        // Jumps straight to the target instead of easing: TargetSpeed 1 with difficulty speed 1.2
        // sets 1.2 at once.
        Time.timeScale = TargetSpeed * Game.DifficultyManager.Speed;
    }

    private void Update()
    {
        // A time scale of 0 is left alone, so a pause set elsewhere is not undone here.
        if (Time.timeScale != 0)
        {
            // Eases by Acceleration per real second. With Acceleration 2 and difficulty speed 1,
            // going from 1 to 0.1 takes 0.45 s.
            Time.timeScale = Mathf.MoveTowards(Time.timeScale, TargetSpeed * Game.DifficultyManager.Speed, Acceleration * Time.unscaledDeltaTime);
        }
        
        if (Game.Cheat.ObserverBuild)
            return;

        // The ship fires only while the target is full speed.
        Game.Player.Ship.IsShooting = TargetSpeed == 1;
        if (Time.timeScale == 0)
        {
            MenuHolder.SetActive(false);
            return;
        }

        if (TargetSpeed == SlowSpeed)
        {
            // While slowed, the panels stand where they were, wherever the last hide moved them.
            SkillPanel.transform.localPosition = _skillPanelPosition;
            BombPanel.transform.localPosition = _bombPanelPosition;
            // Only after ShowMenu's delay, so a quick tap does not flash the menu.
            MenuHolder.SetActive(Time.unscaledTime - _slowDownTime >= .75f);
        }

        // Dividing out difficulty speed measures relative slowness. The alpha uses the raw scale,
        // for example timeScale 0.5 gives 0.9 - 0.45 = 0.45.
        if (Time.timeScale / Game.DifficultyManager.Speed >= 0.95f)
        {
            Fade.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            Fade.GetComponent<Renderer>().enabled = true;
            Fade.color = Fade.color.WithAlpha(0.9f - Time.timeScale * 0.9f);
        }
        
        // Outside a tutorial, once the level is no longer launched, the game is pushed back to
        // full speed and input handling stops here.
        if(Game.Tutorial == null && !LevelParserV3.LevelPlayer.Main.LevelLaunched && !_isAnimating) {
            SpeedUp();
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            _forcedSpeedUp = 0;
        }

        if (Input.GetMouseButton(0))
        {
            _forcedSpeedUp -= Time.unscaledDeltaTime;
            // A press that lands on a menu button does not speed up, so the button can handle the
            // click.
            if (TargetSpeed == SlowSpeed && !MouseOverButton() && !_isAnimating)
            {
                SpeedUp();
            }
        }
        else if(_forcedSpeedUp <= 0 && !_isAnimating)
        {
            // Releasing with no forced speed-up pending slows time and opens the menu.
            SlowDown();
        }
    }

    private void SlowDown()
    {
        // The coroutine starts only on the change to slow speed, not on every call.
        if (TargetSpeed != SlowSpeed)
        {
            TargetSpeed = SlowSpeed;
            _slowDownTime = Time.unscaledTime;
            StartCoroutine(ShowMenu());
        }
    }

    private void SpeedUp()
    {
        if (TargetSpeed != 1)
        {
            TargetSpeed = 1;
            StartCoroutine(HideMenu());
        }
    }

    private bool MouseOverButton()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only colliders on the Button layer count.
        return Physics.Raycast(ray, float.MaxValue, 1 << LayerMask.NameToLayer("Button"));
    }

    private IEnumerator HideMenu()
    {
        _isAnimating = true;
        // Slides the skill panel 300 units right and the bomb panel 300 units left over 0.25 s.
        // While _isAnimating is set, Update makes no speed changes.
        if (SkillPanel.gameObject.activeInHierarchy)
        {
            MiratraTweenEngine.MiratraTween.TweenPosition(SkillPanel.transform, new MiratraTweenEngine.TweenSettings<Vector3>
            {
                StartValue = SkillPanel.transform.position,
                EndValue = SkillPanel.transform.position + Vector3.right * 300,
                Easing = new MiratraTweenEngine.EasingFunction(MiratraTweenEngine.Ease.OutCubic),
                Duration = .25f,
            });

            MiratraTweenEngine.MiratraTween.TweenPosition(BombPanel.transform, new MiratraTweenEngine.TweenSettings<Vector3>
            {
                StartValue = BombPanel.transform.position,
                EndValue = BombPanel.transform.position + Vector3.left * 300,
                Easing = new MiratraTweenEngine.EasingFunction(MiratraTweenEngine.Ease.OutCubic),
                Duration = .25f,
            });
        }

        // Waits in real time so slow motion does not stretch the slide.
        yield return StartCoroutine(WaitIgnoreTimeScale(0.25f));
        _isAnimating = false;
        MenuHolder.SetActive(false);
    }

    private IEnumerator ShowMenu()
    {
        _isAnimating = true;
        // No button image means the ship has no skill, so a placeholder is shown and its button is
        // disabled.
        if (string.IsNullOrEmpty(Game.Player.Ship.ActiveSkill.ButtonImageName))
        {
            SkillButton.SetSprite("p_noskill");
            SkillButton.GetComponent<LocalizeSprite>().Localize();
            SkillButton.color = Color.white;
            SkillButton.GetComponent<tk2dUIItem>().enabled = false;
        }
        else
        {
            SkillButton.SetSprite(Game.Player.Ship.ActiveSkill.ButtonImageName);
            SkillButton.GetComponent<LocalizeSprite>().Localize();
            // The skill button is usable only at full energy, which is the same energy test
            // Activate applies.
            if (Game.Player.Ship.ActiveSkill.MaxEnergy > Game.Player.Ship.ActiveSkill.Energy)
            {
                SkillButton.color = Color.gray;
                SkillButton.GetComponent<tk2dUIItem>().enabled = false;
            }
            else
            {
                SkillButton.color = Color.white;
                SkillButton.GetComponent<tk2dUIItem>().enabled = true;
            }
        }

        // The bomb button needs at least one bomb and no BombFlash already active.
        if (Game.Player.Ship.BombCount > 0 && !BombFlash.Main.IsActive)
        {
            BombButton.color = Color.white;
            BombButton.GetComponent<tk2dUIItem>().enabled = true;
        }
        else
        {
            BombButton.color = Color.gray;
            BombButton.GetComponent<tk2dUIItem>().enabled = false;
        }
        
        // Cleared before the delay, so the player can speed up again while the menu is pending.
        _isAnimating = false;
        yield return StartCoroutine(WaitIgnoreTimeScale(.75f));
        // Rechecked after the delay because the player may have sped up meanwhile.
        if (TargetSpeed == SlowSpeed)
        {
            MenuHolder.SetActive(true);
            yield return StartCoroutine(WaitIgnoreTimeScale(0.25f));
            Game.Sound.PlaySound(SoundType.GameSkillMenuHit);
        }
    }

    private void OnBombClick()
    {
        // The InfiniteBomb cheat allows a bomb at zero count and skips the decrement.
        if (Game.Player.Ship.BombCount > 0 || Game.Cheat.InfiniteBomb)
        {
            if (!Game.Cheat.InfiniteBomb)
            {
                Game.Player.Ship.BombCount--;
            }
            ForceSpeedUp();
            BombPanelIcon.Play("BombExplodeAnim");
            // The handler removes itself, so handlers do not pile up over several bombs.
            System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> onExploded = null;
            onExploded = (a, b) => { BombPanelIcon.AnimationCompleted -= onExploded; BombPanelIcon.Play("BombAnim"); };
            BombPanelIcon.AnimationCompleted += onExploded;
            NEvent.Dispatch(Game.GameObject, new BombEvent());
        }
    }

    /// <summary>
    /// Counts unscaled time, so the wait is unaffected by slow motion or a zero time scale.
    /// </summary>
    IEnumerator WaitIgnoreTimeScale(float duration)
    {
        var elapsedTime = 0f;
        while (elapsedTime < duration)
        {
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }
    }

    public void OnSkillClick()
    {
        ForceSpeedUp();
        Game.Player.Ship.UseSkill();
    }

    public void ForceSpeedUp()
    {
        SpeedUp();
        // Set after SpeedUp so Update does not slow down again until the next press and release.
        _forcedSpeedUp = 1f;
    }
}

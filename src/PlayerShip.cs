/*
 * Moves the player ship by the frame-to-frame drag of the first touch or the held left mouse
 * button, then clamps it to the playfield. It squashes and stretches the ship image from a
 * smoothed movement delta. On Awake it registers itself as Game.Player.Ship, sets starting bombs
 * from the upgrade level, and starts the image animation. UseSkill forwards to the attached
 * ActiveSkill.
 */
using System.Collections;
using UnityEngine;

public class PlayerShip : MonoBehaviour
{
    [SerializeField] public FlashSprite Image;

    private int ScaleSize = 70;
    private const float AccumulationFrames = 3f;
    private const float AccumulatedDeltaEpsilon = 0.3f;

    private float _accumulatedDeltaX, _accumulatedDeltaY;
    private Vector3 _previousMousePosition;

    public ActiveSkill ActiveSkill;
    public int BombCount { get; set; }

    public int MaxBombs
    {
        get
        {
            // For example, BombsLevel 3 gives a max of 6 and level 0 gives 1.
            return Game.Upgrade.CurrentShip.BombsLevel == 0 ? 1 : Game.Upgrade.CurrentShip.BombsLevel * 2;
        }
    }

    public bool IsShooting { get; set; }

    private void Awake()
    {
        Game.Player.Ship = this;
        ActiveSkill = GetComponent<ActiveSkill>();
        // Integer division: BombsLevel 3 starts with 3 / 2 + 1 = 2 bombs.
        BombCount = Game.Upgrade.CurrentShip.BombsLevel / 2 + 1;
        _previousMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        CustomCoroutinePerformer.PerformCoroutine(this, Animate());
    }

    private IEnumerator Animate()
    {
        // Without an image the coroutine ends at once.
        if (Image != null)
        {
            while (true)
            {
                var scaleX = Mathf.Abs(_accumulatedDeltaX / ScaleSize);
                var scaleY = Mathf.Abs(_accumulatedDeltaY / ScaleSize);

                scaleX = Mathf.Clamp(scaleX, 0f, 0.25f);
                scaleY = Mathf.Clamp(scaleY, 0f, 0.25f);

                // Horizontal motion widens the image and vertical motion makes it taller. A
                // smoothed x delta of 14 gives scaleX 0.2 and scale (0.7, 0.3); each term is
                // capped at 0.25.
                Image.transform.localScale = new Vector3(0.5f + scaleX - scaleY, 0.5f - scaleX + scaleY, 1f);

                yield return null;
            }
        }
    }

    void Update()
    {
        var newPosition = MoveWithMouse();

        // A moving average weights the old value 3 to 1 against this frame's move, measured before
        // clamping: prior 0 with an 8-unit move gives 2.
        _accumulatedDeltaX = ((_accumulatedDeltaX * AccumulationFrames + (newPosition.x - transform.position.x)) / (AccumulationFrames + 1f));
        _accumulatedDeltaY = ((_accumulatedDeltaY * AccumulationFrames + (newPosition.y - transform.position.y)) / (AccumulationFrames + 1f));
        
        transform.position = newPosition;
        KeepOnField();
    }

    void KeepOnField()
    {
        var position = transform.position;
        var halfSize = GetFieldHalfSize();

        if (position.x > halfSize.x) position.x = halfSize.x;
        if (position.x < -halfSize.x) position.x = -halfSize.x;
        if (position.y > halfSize.y) position.y = halfSize.y;
        if (position.y < -halfSize.y) position.y = -halfSize.y;

        transform.position = position;
    }

    Vector2 GetFieldHalfSize()
    {
        // The horizontal bound scales with LevelParserV3.LevelScript.shw; the vertical bound is
        // fixed.
        return new Vector2(LevelParserV3.LevelScript.shw * 1.05f - 55, 241.49998f);
    }

    Vector3 MoveWithMouse()
    {
        // On a touch-capable device with no active touch, neither branch runs and the ship stays
        // put.
        if (Input.touchCount > 0 && Input.touchSupported)
        {
            var touch = Input.touches[0];
            var mousePosition = touch.position;
            var worldMousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            // Resetting the anchor on each new press moves the ship by the drag, not to where the
            // finger lands.
            if (touch.phase == TouchPhase.Began)
            {
                _previousMousePosition = worldMousePosition;
            }
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                var delta = worldMousePosition - _previousMousePosition;
                delta.z = 0;
                // The anchor updates even at time scale 0, so drag made during a pause is not
                // applied on resume.
                _previousMousePosition = worldMousePosition;
                if (Time.timeScale > 0)
                {
                    return transform.position + delta;
                }
            }
        }
        else if(!Input.touchSupported)
        {
            var mousePosition = Input.mousePosition;
            var worldMousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                _previousMousePosition = worldMousePosition;
            }
            if (Input.GetMouseButton(0))
            {
                var delta = worldMousePosition - _previousMousePosition;
                delta.z = 0;
                _previousMousePosition = worldMousePosition;
                if (Time.timeScale > 0)
                    return transform.position + delta;
            }
        }
        return transform.position;
    }

    public void UseSkill()
    {
        // Activate checks energy and state itself, so this only needs the component to exist.
        var activeSkill = GetComponent<ActiveSkill>();
        if (activeSkill != null)
        {
            activeSkill.Activate();
        }
    }
}

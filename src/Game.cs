/*
 * Holds one scene-placed instance that keeps serialized references to the game's manager
 * components and hands them out through static properties, so other code reaches them as
 * Game.Money, Game.Level and so on. Awake records the instance, initialises in-app purchases,
 * leaderboards and ads, keeps the object alive across scene loads and computes AspectDelta. Most
 * accessors return null until Awake has run. Difficulty and Tutorial are plain statics shared by
 * all code, and Update saves a screenshot when S is pressed.
 */
using UnityEngine;


/// <summary>
/// This is a multiton pattern class
/// it saves some variables between restarts
/// </summary>
public class Game : MonoBehaviour
{

	/// <summary>
	/// Overwritten by each Awake; every static accessor reads through it.
	/// </summary>
	private static Game _instance;

	public static Game Instance
	{
		get { return _instance; }
	}

	[SerializeField]
	private DifficultyManager _difficultyManager;

	public static DifficultyManager DifficultyManager
	{
		get	{ return _instance == null ? null : _instance._difficultyManager;}
	}

    public GamePlatform currentPlatform;

	/// <summary>
	/// CurrentPlatform, DevelopementBuild and DemoBuild read _instance without a null check, so
	/// they need Awake to have run first.
	/// </summary>
	public static GamePlatform CurrentPlatform
	{
		get { return _instance.currentPlatform; }

	}

	[SerializeField]
	private bool _developementBuild;
	[SerializeField]
	private bool _demoBuild;

	public static bool DevelopementBuild
	{
		get { return _instance._developementBuild; }
	}

	public static bool DemoBuild
	{
		get { return _instance._demoBuild; }
	}

	[SerializeField]
	private MoneyManager _moneyManager;

	public static MoneyManager Money
	{
		get	{ return _instance == null ? null : _instance._moneyManager;}
	}



	[SerializeField]
	private MenuManager _menuManager;

	public static MenuManager Menu
	{
		get	{ return _instance == null ? null : _instance._menuManager;}
	}



	[SerializeField]
	private PlayerManager _playerManager;

	public static PlayerManager Player
	{
		get	{ return _instance == null ? null : _instance._playerManager;}
	}



	[SerializeField]
	private SoundManager _soundManager;

	public static SoundManager Sound
	{
		get	{ return _instance == null ? null : _instance._soundManager;}
	}



	[SerializeField]
	private UpgradeManager _upgradeManager;

	public static UpgradeManager Upgrade
	{
		get	{ return _instance == null ? null : _instance._upgradeManager;}
	}


	[SerializeField]
	private MusicManager _musicManager;

	public static MusicManager Music
	{
		get	{ return _instance == null ? null : _instance._musicManager;}
	}

	[SerializeField]
	private ParticleBulletManager _particleBulletManager;

	public static ParticleBulletManager ParticleBullets
	{
		get	{ return _instance == null ? null : _instance._particleBulletManager;}
	}

	[SerializeField]
	private ScoreManager _scoreManager;

	public static ScoreManager ScoreManager
	{
		get
		{ return _instance == null ? null : _instance._scoreManager; }
	}


	[SerializeField]
	private LevelManager _levelManager;

	public static LevelManager Level
	{
		get
		{
			return _instance == null ? null : _instance._levelManager;
		}
	}


	/// <summary>
	/// Kept statically rather than on the instance, so it is set and read independently of
	/// _instance.
	/// </summary>
	public static Tutorial Tutorial { get; set; }

	[SerializeField]
	private SocialManager _socialManager;

	public static SocialManager Social
	{
		get
		{
			return _instance == null ? null : _instance._socialManager;
		}
	}

	[SerializeField]
	private CheatManager _cheatManager;

	[SerializeField]
	private LanguageManager _languageManager;

	public static LanguageManager Language
	{
		get
		{
			return _instance == null ? null : _instance._languageManager;
		}
	}

	public static CheatManager Cheat
	{
		get { return _instance == null ? null : _instance._cheatManager; }
	}

    public static float AspectDelta
    {
        get;
        private set;
    }

	private void Awake()
	{
		// Assigned before the Init calls, so anything they reach through Game's static accessors
		// already sees this instance.
		_instance = this;
		InAppPurchase.Init();
	    Leaderboard.Init();
        Advertisement.Init();
		DontDestroyOnLoad(gameObject);
        Application.runInBackground = false;
        // With 4:3 forced this is 1; otherwise it is the screen ratio over 4:3, e.g. 1920x1080
        // gives 1.7778 / 1.33333 ≈ 1.33.
        AspectDelta = PlatformManager.Force4x3Aspect ? 1 : (float)Screen.width / Screen.height / 1.33333f;
	}

	public static GameObject GameObject
	{
		get { return _instance == null ? null : _instance.gameObject; }
	}

	public static int Difficulty;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.S))
		{
			// Supersize 4 saves the shot at four times screen resolution, under a fixed name so
			// each press writes over the last.
			Application.CaptureScreenshot("Screenshot.png", 4);
		}
	}
}

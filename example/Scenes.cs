/*
 * Builds each scene's objects and components in code and registers the builders with Host under
 * scene names. Boot reads the command-line arguments, registers the scene builders, hands
 * BuildGame to Host.Build for the persistent Game object, then loads the first scene. The builders
 * share small helpers: Obj makes a named, layered and positioned object, Prefab passes one through
 * Host.Prefab, and Add and Set assign fields from alternating name and value arrays through
 * Host.Set. Sprite, Button, Clip, Animator, Animations and Font create tk2d and flash data that
 * hold names and frame counts but no images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LevelControllerPackage;
using LevelParserV3;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Unity's part: builds the scenes in code, as the engine would load them from scene files. Placeholder art is
/// blank: sprite collections hold just the sprite names the code sets.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The wait command divides seconds by this, so one second is 60 frames.
	/// </summary>
	public const float FrameTime = 1 / 60f;

	/// <summary>
	/// Starts as the program does: the first scene's Game object, kept across loads, then the scene the arguments
	/// name, else the Tutorial on the first play and Game after it. Arguments: [scene] [--platform PC|Android|IOS] [--dev]
	/// [--demo] [--difficulty N] [--stage N] [--practice] [--language eng|rus|fra] (the language chosen in the scene; the
	/// system's when not given or unknown).
	/// </summary>
	public static void Boot(params string[] args)
	{
		// Returns the word after the named flag, or the fallback when the flag is absent.
		Func<string, string, string> arg = (name, fallback) => Array.IndexOf(args, name) >= 0 ? args[Array.IndexOf(args, name) + 1] : fallback;
		// Enum.Parse throws for a name that is not a GamePlatform member.
		var platform = (GamePlatform)Enum.Parse(typeof(GamePlatform), arg("--platform", "PC"));
		// Android and IOS map to their Unity platforms; PC maps to LinuxPlayer.
		Application.platform = platform == GamePlatform.Android ? RuntimePlatform.Android : platform == GamePlatform.IOS ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxPlayer;
		Game.Difficulty = int.Parse(arg("--difficulty", "1"));
		Language language;
		// When parsing fails, language keeps the enum's default value and is passed to BuildGame
		// as is.
		if (!Enum.TryParse(arg("--language", "auto"), out language)) Console.WriteLine("Unknown language " + arg("--language", "") + ": the system's is used");
		// Each builder is registered under the name that load and LoadLevel use; Final holds only
		// an empty object named Final.
		Host.Scene("Game", GameScene);
		Host.Scene("Tutorial", TutorialScene);
		Host.Scene("Shop", ShopScene);
		Host.Scene("Final", () => Obj("Final"));
		// Each flag counts as set when it appears anywhere in the arguments; the stage defaults to
		// 0.
		Host.Build(() => BuildGame(platform, args.Contains("--dev"), args.Contains("--demo"), args.Contains("--practice"), int.Parse(arg("--stage", "0")),
			language));
		// A first argument not starting with "--" names the scene; otherwise
		// Game.Level.FirstTimePlay picks Tutorial or Game.
		Application.LoadLevel(args.Length > 0 && !args[0].StartsWith("--") ? args[0] : Game.Level.FirstTimePlay ? "Tutorial" : "Game");
	}

	static void BuildGame(GamePlatform platform, bool dev, bool demo, bool practice, int stage, Language language)
	{
		// The Game object gets one child per SoundType, each with an AudioSource and a Sound;
		// types whose names start with "Tutorial" go to the tutorial collection.
		GameObject go = Obj("Game");
		Game game = Add<Game>(go, "currentPlatform", platform, "_developementBuild", dev, "_demoBuild", demo);
		foreach (SoundType type in Enum.GetValues(typeof(SoundType)))
		{
			GameObject sound = Obj(type.ToString(), go.transform);
			// The clip is 100 samples of one channel at 1000 Hz, which is 0.1 seconds.
			Add<AudioSource>(sound, "playOnAwake", false, "clip", AudioClip.Create(type.ToString(), 100, 1, 1000, false));
			Add<Sound>(sound, "_type", type, "_volume", 1f, "_collectionType", type.ToString().StartsWith("Tutorial") ? SoundCollectionType.Tutorial : SoundCollectionType.Game);
		}
		// Every manager is added to the Game object and written into a Game field by name;
		// arguments are evaluated left to right, so the components are added in this order.
		Set(game, "_difficultyManager", Add<DifficultyManager>(go), "_moneyManager", Add<MoneyManager>(go), "_menuManager", Add<MenuManager>(go),
			"_playerManager", Add<PlayerManager>(go), "_upgradeManager", Add<UpgradeManager>(go, "Ships", Ships()),
			"_musicManager", Add<MusicManager>(go, "Source", Add<AudioSource>(go, "playOnAwake", false), "MusicList", Add<UnityMusicList>(go)),
			"_particleBulletManager", Add<ParticleBulletManager>(go), "_scoreManager", Add<ScoreManager>(go),
			"_levelManager", BuildLevelManager(go, practice, stage), "_socialManager", Add<SocialManager>(go),
			"_cheatManager", Add<CheatManager>(go, "EnableCheats", dev, "MoneyPerCheat", 1000, "PitchDelta", 0.01f, "HUDFPSPrefab", Add<HUDFPS>(Prefab("HUDFPS"))),
			"_languageManager", Add<LanguageManager>(go, "_currentLanguage", language, "_fonts", new[] { "Main", "Main_rus", "Main_fra" }.Select(Font).ToArray()),
			"_soundManager", Add<SoundManager>(go, "Collections", new[] { SoundCollectionType.Game, SoundCollectionType.Tutorial, SoundCollectionType.Menu }
				.Select(t => new SoundCollection { Type = t, Volume = 1 }).ToArray()));
		Add<LevelLoader>(Obj("LevelLoader"));
		GameObject fader = Obj("Fader");
		// The fader sprite starts as fully transparent black.
		Add<MiratraFader>(fader, "Sprite", Sprite(fader).Also(s => s.color = new Color(0, 0, 0, 0)), "DefaultFadeTime", 0.5f);
	}

	/// <summary>
	/// Builds the level prefabs and a LevelManager whose StartLevel and CurrentLevel are both the
	/// stage argument.
	/// </summary>
	static LevelManager BuildLevelManager(GameObject go, bool practice, int stage)
	{
		// Coins are on the "Coin" layer, which CoinMagnet finds through Mask("Coin").
		GameObject coin = Prefab("Coin", "Coin");
		Add<Rigidbody>(coin);
		Add<ConstantForce>(coin);
		Add<SphereCollider>(coin, "radius", 8f, "isTrigger", true);
		Add<Coin>(coin);
		GameObject omg = Prefab("OMG");
		// Two 40-frame animations, English and Russian, at 30 fps, so each lasts about 1.33
		// seconds.
		Add<FlashSprite>(omg, "AnimationList", Animations(40, "OMG", "OMG_rus"), "FPS", 30f);
		Add<LocalizeFlashAnimation>(omg);
		Add<OMG>(omg, "Offset", new Vector3(0, 60, 0));
		GameObject banner = Prefab("NextLevelBanner");
		Add<FlashSprite>(banner, "AnimationList", Animations(60, "Banner"));
		// The stage sprite gets names sma_stage_v0 to sma_stage_v7, one per entry of the
		// eight-element Authors and Songs arrays.
		Add<NextLevelBanner>(banner, "Authors", new int[8], "Songs", new int[8], "StageSprite", Sprite(Obj("Stage", banner.transform), Enumerable.Range(0, 8).Select(i => "sma_stage_v" + i).ToArray()));
		GameObject laser = Prefab("Laser", "Laser");
		Add<BoxCollider>(laser, "size", new Vector3(20, 600, 10));
		Enemy boss = EnemyPrefab("Boss", 500);
		boss.transform.position = new Vector3(0, 150, 0);
		Add<Boss>(boss.gameObject);
		// Bosses has eight entries; the same boss prefab sits at indices 3 and 5 and every other
		// entry is null.
		return Add<LevelManager>(go, "IsPractice", practice, "StartLevel", stage, "CurrentLevel", stage, "DemoCount", 2, "OMG", omg, "NextLevelBanner", banner,
			"Explosion", Prefab("Explosion"), "Coin", coin, "EnemyPrefab", EnemyPrefab("Enemy", 100), "LaserPrefab", Add<Laser>(laser),
			"Bosses", new[] { null, null, null, boss, null, boss, null, null });
	}

	/// <summary>
	/// The rigidbody is kinematic without gravity; the collider and sprite are on a child on the
	/// "Enemy" layer, which bullets target through Mask("Enemy").
	/// </summary>
	static Enemy EnemyPrefab(string name, int health)
	{
		GameObject enemy = Prefab(name);
		Add<Rigidbody>(enemy, "useGravity", false, "isKinematic", true);
		GameObject image = Obj("Image", enemy.transform, 0, 0, "Enemy");
		Add<BoxCollider>(image, "size", new Vector3(80, 60, 10));
		Sprite(image, "Enemy1", "Enemy2", "Enemy3");
		Add<Health>(enemy, "Max", health);
		Add<KillAward>(enemy, "Count", 3);
		Add<DamageAward>(enemy, "DamagePerCoin", 50);
		return Add<Enemy>(enemy, "Image", image);
	}

	/// <summary>
	/// The ship data: one free, one bought with coins, one behind a difficulty, one behind all of them; each with
	/// a small chance to evade a hit.
	/// </summary>
	static ShopShip[] Ships()
	{
		// The drone is Piercer's skill object; Ship recognises it by the name "Drone".
		GameObject drone = Obj("Drone");
		Add<OrientToMoveDirection>(drone);
		// Arguments after the id are coin cost, difficulty requirement and evade chance: Piercer
		// costs 1000, Rocket requires 1 and Magnet -1.
		return new[]
		{
			Ship("Vampire", 0, 0, 0.05f, Skill<CloseCombatSkill>(), Bullet("Bullet")),
			Ship("Piercer", 1000, 0, 0.1f, drone, Bullet("PiercingBullet", "MoveThroughTarget", true)),
			Ship("Rocket", 0, 1, 0.05f, Skill<KillBossSkill>(), Bullet("Rocket", "SplashRadius", 60f).Also(r => Add<BurstBullet>(r.gameObject, "BulletCount", 6,
				"BulletPrefab", Bullet("RocketShard", "Power", 5, "BossPower", 5, "LifeTime", 0.5f).gameObject, "BurstTime", 0.3f, "ExplodeEffect", Prefab("RocketExplode")))),
			Ship("Magnet", 0, -1, 0.15f, Skill<CoinMagnet>(), Bullet("HomingBullet", "MaxHoming", 180f))
		};
	}

	/// <summary>
	/// The object is named after the type; CloseCombatSkill and CoinMagnet are configured here, and
	/// any other type gets a bare component.
	/// </summary>
	static GameObject Skill<T>() where T : Component
	{
		GameObject skill = Obj(typeof(T).Name);
		if (typeof(T) == typeof(CloseCombatSkill))
		{
			Add<SphereCollider>(skill, "radius", 60f, "isTrigger", true);
			// An 8-frame clip that plays once.
			tk2dSpriteAnimator vampire = Animator(Obj("Vampire", skill.transform), Clip("Vampire", 8, false));
			Add<CloseCombatSkill>(skill, "Target", Mask("Enemy"), "DPS", 300f, "BossDPS", 100f, "KillsBetweenBonus", 5, "HitShine", Obj("HitShine", skill.transform),
				"Shine", Obj("Shine", skill.transform), "VampireAnimation", vampire);
		}
		else if (typeof(T) == typeof(CoinMagnet))
			Magnet(skill, 300);
		else
			Add<T>(skill);
		return skill;
	}

	/// <summary>
	/// Serves both the Magnet ship's skill, with radius 300, and the small magnet every ship
	/// carries, with radius 60.
	/// </summary>
	static void Magnet(GameObject go, float radius)
	{
		Add<CoinMagnet>(go, "CoinLayer", Mask("Coin"), "CollectRadius", radius, "CollectSpeed", 400f, "CoinCollectEffect", Prefab("CoinCollectEffect"),
			"PowerUpCollectEffect", Prefab("PowerUpCollectEffect"), "DisappearRadius", 10f);
	}

	/// <summary>
	/// Defaults are set first and the extra fields after them, so a name given in both keeps the
	/// later value: RocketShard's Power 5 replaces 10.
	/// </summary>
	static Bullet Bullet(string name, params object[] fields)
	{
		GameObject bullet = Prefab(name);
		Add<Rigidbody>(bullet, "useGravity", false);
		Add<SphereCollider>(bullet, "radius", 6f, "isTrigger", true);
		return Set(Add<Bullet>(bullet, "Speed", 600f, "Power", 10, "BossPower", 10, "Target", Mask("Enemy"), "LifeTime", 1.5f), fields);
	}

	/// <summary>
	/// Builds the ship prefab around the given skill and bullet, then returns a ShopShip asset that
	/// points to it.
	/// </summary>
	static ShopShip Ship(string id, int cost, int difficulty, float evadeChance, GameObject skill, Bullet bullet)
	{
		GameObject ship = Prefab(id);
		ship.transform.position = new Vector3(0, -150, 0);
		// worldPositionStays false keeps the skill's local coordinates under the ship.
		skill.transform.SetParent(ship.transform, false);
		// The skill object starts inactive.
		skill.SetActive(false);
		// Only the drone gets DroneSkill and its own gun, firing the ship's bullet every 0.2 s,
		// half the ship's rate of one shot per 0.1 s.
		if (skill.name == "Drone")
		{
			Add<DroneSkill>(skill, "Parent", ship.transform, "DistanceToParent", 40f);
			Add<Gun>(skill, "BulletPrefab", bullet, "FireInterval", 0.2f);
		}
		Add<PlayerHealth>(ship, "EvadeChance", evadeChance, "HitShakeAmount", 5f, "ShakeTime", 0.3f, "MaxShieldSize", 100f, "ShieldTime", 2f, "ShieldGrowTime", 0.2f,
			"ShieldImage", Sprite(Obj("Shield", ship.transform)), "HitEffect", Add<ParticleSystem>(ship),
			"ShieldSizeCurve", new AnimationCurve(new Keyframe(0, 0, 0, 4), new Keyframe(1, 1)), "GrazeDistance", 25f, "GrazeEffectPrefab", Prefab("GrazeEffect"));
		Add<Gun>(ship, "BulletPrefab", bullet, "FireInterval", 0.1f);
		Add<ObjectSkill>(ship, "SkillObject", skill, "Duration", 5f, "MaxEnergy", 10f, "ButtonImageName", "p_skill_" + id);
		Magnet(Obj("Magnet", ship.transform), 60);
		Add<Follow>(Obj("ShipShadow", ship.transform), "Target", ship.transform, "FrameDelay", 5, "Offset", new Vector3(0, -10, 1));
		PlayerShip prefab = Add<PlayerShip>(ship, "Image", Add<FlashSprite>(Obj("Image", ship.transform), "AnimationList", Animations(1, id)));
		// ShopShip is created as a ScriptableObject; its four upgrade levels cost 0, 100, 200 and
		// 400.
		ShopShip data = ScriptableObject.CreateInstance<ShopShip>();
		data.name = id;
		return Set(data, "_ID", id, "_shipName", id, "_iconName", id, "_descriptions", new LocalizedText(), "_cost", cost,
			"_difficultyRequirement", difficulty, "_prefab", prefab, "_upgradeCost", new[] { 0, 100, 200, 400 });
	}

	/// <summary>A stage: the camera, the level player (which creates the current ship), the focus menu, the equalizer, the dancer and the game's GUI.</summary>
	static void GameScene()
	{
		GameObject camera = Obj("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(camera);
		Add<Perspective2DSortMode>(camera);
		Add<LevelPlayer>(Obj("LevelPlayer"));
		BuildFocusMenu();
		// Sixteen bars across 320 units gives 20 units per bar.
		Add<Equalizer>(Obj("Equalizer", null, 0, 200), "EqualizerBarPrefab", Prefab("EqualizerBar"), "BarCount", 16, "Width", 320f, "FFTLevel", 10);
		// The clips are Dance1 to Dance7 looping, DanceStand looping and Dance_died playing once;
		// Dance1, the first, is the default.
		Add<DanceManAnimator>(Animator(Obj("DanceMan", null, -250, -150), Enumerable.Range(1, 7).Select(i => Clip("Dance" + i, 8, true))
			.Concat(new[] { Clip("DanceStand", 1, true), Clip("Dance_died", 4, false) }).ToArray()).gameObject);
		GameObject bar = Obj("BossHealthBar", null, 0, 230);
		Add<BossHealthBar>(bar, "Bar", Obj("Bar", bar.transform).transform);
		Add<BombFlash>(Obj("BombFlash"), "BombPrefab", Add<Bomb>(Prefab("Bomb")), "FlashTime", 0.5f);
		GameObject gui = Obj("GameGUI");
		// Both completion menus start inactive.
		Add<GameMenu>(gui, "LevelCompleteMenu", Obj("LevelCompleteMenu", gui.transform).Also(m => m.SetActive(false)),
			"LevelDemoCompleteMenu", Obj("LevelDemoCompleteMenu", gui.transform).Also(m => m.SetActive(false)));
		Add<Move>(Obj("Stars", null, 0, 240), "Direction", new Vector3(0, -20, 0));
		GameObject engine = Obj("Engine");
		Add<AudioSource>(engine, "clip", AudioClip.Create("Engine", 1000, 1, 1000, false), "loop", true);
		Add<LoopedSound>(engine, "Volume", 0.5f);
		Add<CheatObject>(Obj("CheatPanel"));
	}

	/// <summary>
	/// Used by both the Game and Tutorial scenes; the menu holder starts inactive.
	/// </summary>
	static void BuildFocusMenu()
	{
		GameObject focus = Obj("FocusMenu");
		GameObject holder = Obj("MenuHolder", focus.transform);
		holder.SetActive(false);
		GameObject skillPanel = Obj("SkillPanel", holder.transform, 150, 0), bombPanel = Obj("BombPanel", holder.transform, -150, 0);
		// The skill sprite names are p_noskill plus p_skill_ID and p_skill_ID_rus for each ship,
		// matching the ButtonImageName that Ship sets from the id.
		tk2dSprite skill = Button("SkillButton", skillPanel.transform, focus, "OnSkillClick", new[] { "p_noskill" }.Concat(Game.Upgrade.Ships.SelectMany(s => new[] { "p_skill_" + s.ID, "p_skill_" + s.ID + "_rus" })).ToArray());
		Add<LocalizeSprite>(skill.gameObject);
		Add<FocusMenu>(focus, "Acceleration", 5f, "Fade", Sprite(Obj("Fade", focus.transform)), "MenuHolder", holder, "SkillButton", skill,
			"BombButton", Button("BombButton", bombPanel.transform, focus, "OnBombClick", "bomb"), "BombPanel", bombPanel, "SkillPanel", skillPanel,
			"TapText", Add<LocalizeTextMesh>(Add<tk2dTextMesh>(Obj("TapText", holder.transform), "font", Font("Main")).gameObject, "_text", new LocalizedText { _eng = "_eng", _rus = "_rus", _fra = "_fra" }).gameObject,
			"BombPanelIcon", Animator(Obj("BombIcon", bombPanel.transform), Clip("BombAnim", 8, true), Clip("BombAnim_rus", 8, true), Clip("BombExplodeAnim", 8, false))
				.Also(a => Add<LocalizeAnimation>(a.gameObject)));
	}

	/// <summary>
	/// The parent is set before the position, so x and y are local to the parent, or world
	/// coordinates when parent is null.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string layer = "Default")
	{
		var go = new GameObject(name) { layer = LayerMask.NameToLayer(layer) };
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Prefab(string name, string layer = "Default") { return Host.Prefab(Obj(name, null, 0, 0, layer)); }

	static T Add<T>(GameObject go, params object[] fields) where T : Component { return Set(go.AddComponent<T>(), fields); }

	/// <summary>
	/// The fields alternate name and value, and Host.Set receives the pairs in order.
	/// </summary>
	static T Set<T>(T target, params object[] fields)
	{
		for (int i = 0; i < fields.Length; i += 2) Host.Set(target, (string)fields[i], fields[i + 1]);
		return target;
	}

	/// <summary>
	/// An extension method that lets a setup step run inside an expression and still returns the
	/// target.
	/// </summary>
	static T Also<T>(this T target, Action<T> action)
	{
		action(target);
		return target;
	}

	/// <summary>
	/// The mask has just the bit of the layer's index.
	/// </summary>
	static int Mask(string layer) { return 1 << LayerMask.NameToLayer(layer); }

	/// <summary>
	/// Each call creates its own collection holding only the given names; the sprite shows the
	/// first name, or the object's own name when none are given.
	/// </summary>
	static tk2dSprite Sprite(GameObject go, params string[] names)
	{
		tk2dSpriteCollectionData collection = ScriptableObject.CreateInstance<tk2dSpriteCollectionData>();
		collection.spriteNames = names;
		return Add<tk2dSprite>(go, "Collection", collection, "SpriteName", names.FirstOrDefault() ?? go.name);
	}

	/// <summary>A button: a sprite with a collider on the "Button" layer and a UI item that sends its message to the target.</summary>
	static tk2dSprite Button(string name, Transform parent, GameObject target, string method, params string[] sprites)
	{
		GameObject go = Obj(name, parent, 0, 0, "Button");
		Add<BoxCollider>(go, "size", new Vector3(100, 60, 10));
		Add<tk2dUIItem>(go, "sendMessageTarget", target, "SendMessageOnClickMethodName", method);
		return Sprite(go, sprites);
	}

	/// <summary>
	/// Frames are empty entries at 12 fps, so 8 frames last about 0.67 seconds.
	/// </summary>
	static tk2dSpriteAnimationClip Clip(string name, int frames, bool loop)
	{
		return new tk2dSpriteAnimationClip { name = name, fps = 12, frames = new tk2dSpriteAnimationFrame[frames], wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once };
	}

	static tk2dSpriteAnimator Animator(GameObject go, params tk2dSpriteAnimationClip[] clips)
	{
		// The first clip becomes the default clip and plays automatically.
		return Add<tk2dSpriteAnimator>(go, "Clips", clips, "DefaultClip", clips[0], "playAutomatically", true);
	}

	static List<FlashAnimation> Animations(int frames, params string[] names)
	{
		// One FlashAnimation per name, each with the same frame count.
		return names.Select(n => Set(ScriptableObject.CreateInstance<FlashAnimation>().Also(a => a.name = n), "FrameCount", frames)).ToList();
	}

	static tk2dFontData Font(string name) { return ScriptableObject.CreateInstance<tk2dFontData>().Also(f => f.name = name); }
}

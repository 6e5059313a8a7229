/*
 * Builds the tutorial scene: camera, level player, focus menu, bomb flash, and a Tutorial object
 * whose dialog and six stage children carry the TutorialStage1 to TutorialStage6 components. Each
 * stage's objects are created first and then switched off with Off, and Lines turns the leading
 * "_Text" names into localized text fields. Stage five holds a full shop built by BuildShop. The
 * dialog panel and every stage end inactive.
 */
using System;
using System.Linq;
using LevelParserV3;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The tutorial: camera, level player (which creates the current ship), the focus menu (hidden by the tutorial until a stage shows
	/// it), the bomb flash, the dialog and the six stages with the objects and buttons they name (each line's text is
	/// its field name).
	/// </summary>
	static void TutorialScene()
	{
		Add<Camera>(Obj("Main Camera")).transform.position = new Vector3(0, 0, -10);
		Add<LevelPlayer>(Obj("LevelPlayer"));
		BuildFocusMenu();
		Add<BombFlash>(Obj("BombFlash"), "BombPrefab", Add<Bomb>(Prefab("Bomb")), "FlashTime", 0.5f);
		GameObject tutorial = Obj("Tutorial"), dialog = Obj("Dialog", tutorial.transform), panel = Obj("Panel", dialog.transform);
		// The six stages are named Stage1 to Stage6, in the order of the _stages array.
		GameObject[] stages = Enumerable.Range(1, 6).Select(i => Obj("Stage" + i, tutorial.transform)).ToArray();
		Add<Tutorial>(tutorial, "_stages", stages, "_dialog", Add<TutorialDialog>(dialog, "Text", Text("Text", panel.transform), "Panel", panel,
			"Character", Sprite(Obj("Character", panel.transform), Enum.GetNames(typeof(TutorialCharacterImage))), "CharsPerSecond", 30f));

		Transform stage = stages[0].transform;
		GameObject manual = Obj("Manual", stage);
		// Three popups, each shown for one second; Yes and No call the stage's ContinueClick and
		// SkipClick.
		Add<TutorialStage1>(stage.gameObject, Lines("Greeting_Text", "GetReady_Text", "WasThatClear_Text", "OkByeBye_Text",
			"Fade", Off(Sprite(Obj("Fade", stage)).gameObject), "Manual", manual, "PopupsTime", new[] { 1f, 1f, 1f },
			"Popups", Enumerable.Range(1, 3).Select(i => Off(Sprite(Obj("Popup" + i, manual.transform)).gameObject)).ToArray(),
			"Yes", Off(Button("Yes", stage, stage.gameObject, "ContinueClick").gameObject), "No", Off(Button("No", stage, stage.gameObject, "SkipClick").gameObject)));
		// The manual is switched off only after its popups are built under it.
		Off(manual);

		stage = stages[1].transform;
		GameObject stars = Obj("Stars", stage, 0, 100);
		Add<Hideable>(Sprite(Obj("Back", stars.transform)).gameObject);
		foreach (string name in new[] { "Flash", "Star1", "Star2", "Star3" }) Sprite(Obj(name, stars.transform));
		// The back of the stars is Hideable, while Flash and the three stars are plain sprites.
		Add<TutorialStage2>(stage.gameObject, Lines("TapToMove_Text", "StarAward_Text", "ItsABullet_Text", "Ups_Text", "ThatWasClose_Text", "Hitbox_Text",
			"BulletHighlight", Off(Sprite(Obj("BulletHighlight", stage)).gameObject), "HitboxHighlight", Off(Sprite(Obj("HitboxHighlight", stage)).gameObject), "Stars", Off(stars)));

		stage = stages[2].transform;
		Add<TutorialStage3>(stage.gameObject, Lines("Ready_Text", "Quick_Text", "HelpsALot_Text",
			"BombCountLabel", Off(Text("BombCountLabel", stage).gameObject), "BombUseHint", Off(Sprite(Obj("BombUseHint", stage)).gameObject)));

		stage = stages[3].transform;
		GameObject teaser = Obj("BossTeaser", stage), prepare = Obj("Prepare", stage);
		Add<TutorialStage4>(stage.gameObject, Lines("FirstEnemy_Text", "NONONO_Text", "FinishHim_Text", "OhCoin_Text", "LetMeCollect_Text",
			"BossImage", Sprite(Obj("BossImage", teaser.transform), "super_enemy_evil", "super_enemy_sad"),
			"Prepare", Add<PrepareShine>(prepare, "Animator", Animator(prepare, Clip("Prepare", 60, false)),
				"Shine1", Shine(1, prepare), "Shine2", Shine(2, prepare), "Shine3", Shine(3, prepare))));
		// The teaser and Prepare are switched off only after their children and components are
		// added.
		Off(teaser);
		Off(prepare);

		stage = stages[4].transform;
		// The stage gets its own shop under its transform; its ShipSelector is found among the
		// shop's children.
		ShopMenu shop = BuildShop(stage);
		Add<TutorialStage5>(stage.gameObject, Lines("LetsFindShip_Text", "LooksCool_Text", "Description_Text", "LetsTry_Text", "NoMoney_Text", "MoneyVariants_Text",
			"Upgrade_Text", "RisingPower_Text", "Shop", shop, "Ships", shop.GetComponentInChildren<ShipSelector>(), "Variants", Obj("Variants", stage),
			"NextButton", StageButton("NextButton", stage), "DetailsButton", StageButton("DetailsButton", stage), "BackButton", StageButton("BackButton", stage),
			"BuyButton", StageButton("BuyButton", stage), "UpgradeButton", StageButton("UpgradeButton", stage)));

		stage = stages[5].transform;
		GameObject heart = Obj("Heart", stage);
		foreach (string name in new[] { "Heart1", "Heart2" }) Add<Hideable>(Sprite(Obj(name, heart.transform)).gameObject);
		Add<TutorialStage6>(stage.gameObject, Lines("OneMoreTrick_Text", "Activate_Text", "Ready_Text", "ThankYou_Text",
			"SkillBarHint", Off(Sprite(Obj("SkillBarHint", stage)).gameObject), "Heart", Off(heart)));

		// Everything is switched off only after the whole scene is built.
		Off(panel);
		foreach (GameObject s in stages) Off(s);
	}

	/// <summary>The named lines, each with its name as its English text and with _rus or _fra added for the others, then the other fields.</summary>
	static object[] Lines(params object[] fields)
	{
		// Only the leading run of "_Text" names is expanded: ("A_Text", "Fade", x) becomes
		// ("A_Text", LocalizedText with "A_Text", "A_Text_rus" and "A_Text_fra", "Fade", x).
		return fields.TakeWhile(f => f is string && ((string)f).EndsWith("_Text")).SelectMany(n => new[] { n, new LocalizedText { _eng = (string)n, _rus = n + "_rus", _fra = n + "_fra" } })
			.Concat(fields.SkipWhile(f => f is string && ((string)f).EndsWith("_Text"))).ToArray();
	}

	/// <summary>
	/// Deactivates the object and returns it, so it can wrap a value inside an argument list.
	/// </summary>
	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Each shine is switched off and plays an 8-frame clip once.
	/// </summary>
	static tk2dSpriteAnimator Shine(int i, GameObject prepare)
	{
		return Animator(Off(Obj("Shine" + i, prepare.transform)), Clip("Shine", 8, false));
	}

	/// <summary>A hidden walkthrough button that starts the stage's handler of the same name.</summary>
	static GameObject StageButton(string name, Transform stage)
	{
		// The handler name is "On" + name + "Click", so NextButton calls OnNextButtonClick on the
		// stage.
		return Off(Button(name, stage, stage.gameObject, "On" + name + "Click").gameObject);
	}
}

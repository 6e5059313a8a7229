/*
 * Walks the player through the ship shop, showing one button at a time. Start grants money, waits
 * two seconds, records the first two ship buttons and shows the Next button. Each click coroutine
 * hides its own button, drives the selector or a ship tab and plays its dialog. Only then does it
 * reveal the next button, which fixes the order Next, Details, Back, Buy, Upgrade. The upgrade
 * step advances to the next stage.
 */
using System.Collections;
using UnityEngine;

public class TutorialStage5 : TutorialStageBase {
    [SerializeField]
    private tk2dSprite Fade;

    [SerializeField]
    private GameObject Blocker;

    [SerializeField]
    private ShopMenu Shop;

    [SerializeField]
    private ShipSelector Ships;

    [SerializeField]
    private GameObject Variants;

    [SerializeField]
    private GameObject NextButton;

    [SerializeField]
    private GameObject DetailsButton;

    [SerializeField]
    private GameObject BackButton;

    [SerializeField]
    private GameObject BuyButton;

    [SerializeField]
    private GameObject UpgradeButton;

    [SerializeField]
    private LocalizedText Intro_Text;

    [SerializeField]
    private LocalizedText LetsFindShip_Text;

    [SerializeField]
    private LocalizedText LooksCool_Text;

    [SerializeField]
    private LocalizedText Description_Text;

    [SerializeField]
    private LocalizedText LetsTry_Text;

    [SerializeField]
    private LocalizedText NoMoney_Text;

    [SerializeField]
    private LocalizedText MoneyVariants_Text;

    [SerializeField]
    private LocalizedText Upgrade_Text;

    [SerializeField]
    private LocalizedText RisingPower_Text; ShipButton _firstShip;
    ShipButton _secondShip;

    IEnumerator Start()
    {
        // The amount scales with the cost multiplier: a multiplier of 2 grants 200.
        Game.Money.Earn(100 * PlatformManager.CostMultiplier);
        yield return new WaitForSeconds(2);
        // Ships.Buttons must hold at least two entries. Details and Back act on the second ship,
        // reached with OnNextClick. Upgrade acts on the first ship, reached again with
        // OnPrevClick.
        _firstShip = Ships.Buttons[0];
        _secondShip = Ships.Buttons[1];
        Tutorial.ShowDialog(LetsFindShip_Text, TutorialCharacterImage.Usual, true, true);
        yield return StartCoroutine(WaitDialog());

        NextButton.SetActive(true);
    }

    IEnumerator OnNextButtonClick()
    {
        NextButton.SetActive(false);
        Ships.OnNextClick();
        yield return StartCoroutine(WaitForUnscaledSeconds(1));

        Tutorial.ShowDialog(LooksCool_Text, TutorialCharacterImage.Scared, true, true);
        yield return StartCoroutine(WaitDialog());

        DetailsButton.SetActive(true);
    }

    IEnumerator OnDetailsButtonClick()
    {
        DetailsButton.SetActive(false);
        
        _secondShip.OnDescriptionTabClick();

        Tutorial.ShowDialog(Description_Text, TutorialCharacterImage.Scientist, true, true);
        yield return StartCoroutine(WaitDialog());

        BackButton.SetActive(true);
    }

    IEnumerator OnBackButtonClick()
    {
        BackButton.SetActive(false);
        
        _secondShip.OnShopTabClick();

        Tutorial.ShowDialog(LetsTry_Text, TutorialCharacterImage.Usual, true, true);
        yield return StartCoroutine(WaitDialog());

        BuyButton.SetActive(true);
    }

    IEnumerator OnBuyButtonClick()
    {
        // No purchase is made here. This step plays the no-money sound and two dialogs, then moves
        // back to the first ship.
        BuyButton.SetActive(false);

        Game.Sound.PlaySound(SoundType.TutorialNoMoney);
        Tutorial.ShowDialog(NoMoney_Text, TutorialCharacterImage.Akward, true, true);
        yield return StartCoroutine(WaitDialog());

        Tutorial.ShowDialog(MoneyVariants_Text, TutorialCharacterImage.Akward, true, true);
        yield return StartCoroutine(WaitDialog());

        Ships.OnPrevClick();
        yield return StartCoroutine(WaitForUnscaledSeconds(1));

        Tutorial.ShowDialog(Upgrade_Text, TutorialCharacterImage.Scared, true, true);
        yield return StartCoroutine(WaitDialog());

        UpgradeButton.SetActive(true);
    }
    IEnumerator OnUpgradeButtonClick()
    {
        UpgradeButton.SetActive(false);

        Game.Sound.PlaySound(SoundType.TutorialUpgrade);
        // Applies a health upgrade to the first ship directly, through its health bar's click
        // handler.
        _firstShip.HealthBar.OnUpgradeClick();

        Tutorial.ShowDialog(RisingPower_Text, TutorialCharacterImage.Strong, true, true);
        yield return StartCoroutine(WaitDialog());
        
        Tutorial.Main.GoToNextStage();
    }
}

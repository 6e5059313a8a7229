using UnityEngine;

/// <summary>
/// The in-app shop; opened with an apology when the money runs short. It sells the coin packs and
/// no_ads, restores purchases and plays the reward video, whose coins Advertisement credits itself.
/// </summary>
public class InAppShop : MonoBehaviour
{
	public GameObject Oops;
	public GameObject NoVideoLabel;

	private void OnEnable()
	{
		Advertisement.OnFail += OnVideoFail;
	}

	private void OnDisable()
	{
		Advertisement.OnFail -= OnVideoFail;
	}

	public void ShowOops()
	{
		Oops.SetActive(true);
	}

	public void OnCoinPack1Click()
	{
		InAppPurchase.coin_pack_1.Purchase();
	}

	public void OnCoinPack2Click()
	{
		InAppPurchase.coin_pack_2.Purchase();
	}

	public void OnCoinPack3Click()
	{
		InAppPurchase.coin_pack_3.Purchase();
	}

	public void OnCoinPack4Click()
	{
		InAppPurchase.coin_pack_4.Purchase();
	}

	public void OnNoAdsClick()
	{
		InAppPurchase.no_ads.Purchase();
	}

	public void OnRestoreClick()
	{
		InAppPurchase.RestorePurchases();
	}

	public void OnVideoClick()
	{
		Advertisement.Show(Advertisement.ShopPlacement);
	}

	public void OnCloseClick()
	{
		Oops.SetActive(false);
		gameObject.SetActive(false);
	}

	private void OnVideoFail(bool showNoVideoLabel)
	{
		if (showNoVideoLabel)
		{
			NoVideoLabel.SetActive(true);
		}
	}
}

/*
 * Defines the fixed set of purchasable products, each an Id paired with a reward action, and wraps
 * UM_InAppPurchaseManager. Purchase subscribes to the manager's flow-finished callback and starts
 * the purchase. The matching result unsubscribes, raises PurchaseFinished, and runs the reward
 * only on success.
 */
using System;

public class InAppPurchase 
{
	public static readonly InAppPurchase coin_pack_1 = new InAppPurchase("coin_pack_1", () => 
	{	
		Game.Money.Earn(2000);
	});
	
	public static readonly InAppPurchase coin_pack_2 = new InAppPurchase("coin_pack_2", () => 
	{	
		Game.Money.Earn(5000);
	});
	
	public static readonly InAppPurchase coin_pack_3 = new InAppPurchase("coin_pack_3", () => 
	{	
		Game.Money.Earn(8000);
	});
	
	public static readonly InAppPurchase coin_pack_4 = new InAppPurchase("coin_pack_4", () => 
	{	
		Game.Money.Earn(12000);
	});
	
	
	/// <summary>
	/// This turns ads off through Advertisement.IsDisabled, which persists in PlayerPrefs.
	/// </summary>
	public static readonly InAppPurchase no_ads = new InAppPurchase("no_ads", () => 
	{	
		Advertisement.IsDisabled = true;
	});
	
	public readonly string Id;

	private Action _mainAction;
	
	public event PurchaseFinishedHandler PurchaseFinished;
	
	/// <summary>
	/// The constructor is private, so the five static fields are the only instances.
	/// </summary>
	private InAppPurchase(string id, Action mainAction)
	{
		Id = id;
		_mainAction = mainAction;
	}

	public bool IsConsumable
	{
		get {   return SA_Singleton<UM_InAppPurchaseManager>.instance.GetProductById(Id).IsConsumable; }
	}
	
	public bool IsPurchased
	{
		get { return SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased(Id); }
	}

	public void Purchase()
	{
		// Subscribes per purchase, dropping any handler left by an earlier tap, so one result is
		// handled once.
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(Id);
	}
	
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) 
	{
		// Results for other products are ignored and leave this handler subscribed.
		if (result.product.id != Id) return;
		
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
		
		// Listeners hear the result before the reward action runs.
		if (PurchaseFinished != null)
		{
			PurchaseFinished(this, result.isSuccess);
		}
		
        if(result.isSuccess) {		
			_mainAction();				      
        }			
	}
	
	public static bool IsReady
	{
		get {     return SA_Singleton<UM_InAppPurchaseManager>.instance.IsPurchasingAvailable; }
	}
	
	public static void Init()
	{
		SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
	}
	
	public static void RestorePurchases()
	{
		SA_Singleton<UM_InAppPurchaseManager>.instance.RestorePurchases();
	}
}

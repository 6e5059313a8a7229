/// <summary>
/// Takes the purchase and a flag for whether it succeeded.
/// </summary>
public delegate void PurchaseFinishedHandler(InAppPurchase purchase, bool success);

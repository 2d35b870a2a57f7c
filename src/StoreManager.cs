using System;
using Prime31;
using UnityEngine;

/// <summary>
/// Buys products through the billing service. Nothing is granted when asking: only the service's
/// success event unlocks what was bought, saves it, and then raises onPurchaseSucceededEvent.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager>
{
    public static event Action<GooglePurchase> onPurchaseSucceededEvent;

    void OnEnable()
    {
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }

    /// <summary>
    /// Asks for the package that unlocks every player and skin.
    /// </summary>
    public void PurchaseAll()
    {
        Purchase(Constants.PACKAGE_UNLOCK_ALL_PLAYERS_HIGH);
    }

    public void Purchase(string sku)
    {
        GoogleIAB.purchaseProduct(sku);
    }

    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        if (purchase.productId == Constants.PACKAGE_UNLOCK_ALL_PLAYERS_HIGH
            || purchase.productId == Constants.PACKAGE_UNLOCK_ALL_PLAYERS_LOW)
        {
            for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
            {
                UserPrefs.playerUnlockArray[i] = true;
            }
            for (int i = 0; i < UserPrefs.playerTextures.Length; i++)
            {
                UserPrefs.playerTextures[i] = true;
            }
            UserPrefs.Save();
        }

        if (onPurchaseSucceededEvent != null)
        {
            onPurchaseSucceededEvent(purchase);
        }
    }

    private void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("Purchase failed: " + error + " (" + response + ")");
    }
}

/*
 * Confirms or cancels buying the selected player. Yes subtracts that player's price from the
 * coins, marks it unlocked, saves, logs the unlock and refreshes the player menu's buy, coin and
 * upgrade panels; both buttons destroy this dialog.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class PurchaseConfirmationListener : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    public void onBtnClickYes()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
        GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>().InstantiateEffect();
        // playerID indexes both PLAYER_PRICES and playerUnlockArray, so it must be in range for
        // both.
        UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.PLAYER_PRICES[UserPrefs.playerID];
        UserPrefs.playerUnlockArray[UserPrefs.playerID] = true;

        UserPrefs.Save();
        // The logged number is one-based, so playerID 0 logs "PlayerSelection:Unlock1".
        SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Unlock" + (UserPrefs.playerID + 1));
        PlayerBuyController playerController = GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>();
        playerController.setBuyPanel();
        playerController.setTotalCoins();
        playerController.setUpgradePanel();

        Destroy(gameObject);

    }

    public void onBtnClickNo()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
        Destroy(gameObject);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the player selection menu (tag PlayerSelectionMenu): the buy panel shows while the chosen
/// player (UserPrefs.playerID) is locked, the upgrade panel once it is unlocked, and the coin
/// balance is written to totalCoinsText. Each refreshes when the menu is shown. A player button
/// chooses the player on offer; the buy panel's button opens the BuyPopup.
/// </summary>
public class PlayerBuyController : MonoBehaviour
{
    public GameObject buyPanel;
    public GameObject upgradePanel;
    public Text totalCoinsText;

    void OnEnable()
    {
        setBuyPanel();
        setTotalCoins();
        setUpgradePanel();
    }

    public void setBuyPanel()
    {
        if (buyPanel)
        {
            buyPanel.SetActive(!IsPlayerUnlocked());
        }
    }

    public void setTotalCoins()
    {
        if (totalCoinsText)
        {
            totalCoinsText.text = UserPrefs.totalCoins.ToString();
        }
    }

    public void setUpgradePanel()
    {
        if (upgradePanel)
        {
            upgradePanel.SetActive(IsPlayerUnlocked());
        }
    }

    public void onPlayerBtnClick(int id)
    {
        UserPrefs.playerID = id;
        setBuyPanel();
        setUpgradePanel();
    }

    public void onBuyBtnClick()
    {
        if (!GameObject.FindWithTag("BuyPopup"))
        {
            Instantiate(Resources.Load("uGUIMenus/BuyPopup"));
        }
    }

    private bool IsPlayerUnlocked()
    {
        return UserPrefs.playerUnlockArray[UserPrefs.playerID];
    }
}

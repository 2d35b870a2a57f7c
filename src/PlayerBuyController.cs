using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the player selection menu (tag PlayerSelectionMenu): the buy panel shows while the chosen
/// player (UserPrefs.playerID) is locked, the upgrade panel once it is unlocked, and the coin
/// balance is written to totalCoinsText. Each refreshes when the menu is shown.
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

    private bool IsPlayerUnlocked()
    {
        return UserPrefs.playerUnlockArray[UserPrefs.playerID];
    }
}

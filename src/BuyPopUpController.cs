/*
 * Runs the buy popup for the selected player. Its canvas renders through the scene's particle
 * camera. The confirm button either opens a purchase confirmation or an out-of-coins menu,
 * depending on the player's coins against that player's price. Any other button closes the popup.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

public class BuyPopUpController : MonoBehaviour
{
    private bool isSourcePlayBtn;
    public Text buyText;
    private string coinsUnlockText = string.Empty;
    private string inAppUnlockText = "0.99$";
    public bool IsSourcePlayBtn
    {
        get { return isSourcePlayBtn; }
        set { isSourcePlayBtn = value; }
    }

    private Camera ParticlesCamera;

    /// <summary>
    /// Binds the canvas to the camera object named "ParticleCamera", so that object must exist in
    /// the scene when this starts.
    /// </summary>
    void Start()
    {
        ParticlesCamera = GameObject.Find("ParticleCamera").GetComponent<Camera>();
        GetComponent<Canvas>().worldCamera = ParticlesCamera;
    }

    /// <summary>
    /// Dispatches on the name of the button passed in. Only "btn_Yes" proceeds, and every other
    /// sender closes the popup.
    /// </summary>
    public void onBtnClick(GameObject sender)
    {
        if (sender.name.Equals("btn_Yes"))
        {
            // The click sound is requested and the sound state is then set back to NONE.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            // Coins are compared with the price stored at the selected player's index in the price
            // table.
            if (UserPrefs.totalCoins >= Constants.PLAYER_PRICES[UserPrefs.playerID])
            {
                // The tag check keeps a second confirmation from stacking while one is open.
                if (!GameObject.FindGameObjectWithTag("PurchaseConfirmation"))
                {
                    Instantiate(Resources.Load("uGUIMenus/PurchaseConfirmation"));
                }
            }
            else
            {
                Instantiate(Resources.Load("uGUIMenus/LevelOutOfCoins"));
            }
        }
        else
        {
            destroyBuyMenu();
        }
    }

    private void destroyBuyMenu()
    {
        // Removes the popup by its tag rather than this component's own object.
        Destroy(GameObject.FindWithTag("BuyPopup"));
    }

    /// <summary>
    /// Picks one of two in-app package IDs by how many players are already unlocked. For example,
    /// an unlock array of [true, false, false] counts 1 and gets the first package, while two or
    /// more unlocked get the second.
    /// </summary>
    public void purchasePackage()
    {
        int UnLockedCount = 0;
        for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
        {
            if (UserPrefs.playerUnlockArray[i])
            {
                UnLockedCount++;
            }
        }
        if (UnLockedCount > 1)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.rage.lion.package2");
        }
        else
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.rage.lion.package1");
        }
    }
}

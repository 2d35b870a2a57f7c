/*
 * Player-selection menu that fades its own texts and images in on Awake and routes every button
 * press through onBtnClick by the sender's GameObject name. Back plays a click, starts a menu
 * image transition, and after Constants.TRANSITIONTIME runs ButtonBackInvoke, which removes a buy
 * popup, saves prefs, returns one menu in career mode or two in free and killer modes, and fades
 * out. Play falls back to player 0 when the selected player is locked, logs an online or offline
 * event, saves and advances to the next menu. Restore, free-coins and unlock-all buttons set
 * shared flags and call the ads or store managers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SelectionMenuButtonHandler : MonoBehaviour
{
    Image[] Images;
    Text[] Text;

    void Awake()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Start");
        Images = GetComponentsInChildren<Image>();
        Text = GetComponentsInChildren<Text>();
        // Snapping to alpha 0 with zero duration before fading to 1 over 0.5 s makes the menu
        // always fade in from invisible.
        SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0.0f, 0.0f);
        SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 1.0f, 0.5f);
    }

    /// <summary>
    /// Buttons on click.
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void onBtnClick(GameObject sender)
    {
        // Routing relies on exact GameObject names, so renaming a button in the scene stops its
        // handler from running.
        if (sender.name.Equals("btn_Back"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Each sound change is followed by a change to NONE, so the click plays once and the
            // state resets for the next button.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            SingeltonBase<MenuManager>.Instance.ImageTransition();

            // Invoke finds ButtonBackInvoke by name after the transition time, letting the image
            // transition finish before the menu changes.
            Invoke("ButtonBackInvoke", Constants.TRANSITIONTIME);
        }
        else if (sender.name.Equals("btn_Play"))
        {
            // Only non-career plays count toward megaKillCount.
            if (Variables.currentModeType != Variables.ModeType.CAREERMODE)
                UserPrefs.megaKillCount++;

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

            SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0.0f, 0.5f);

            // A locked or unowned selection falls back to player 0 before the game starts.
            if(!UserPrefs.playerUnlockArray[UserPrefs.playerID])
            {
                //If user does not have the player or its locked then use default player
                UserPrefs.playerID = 0;
            }

            if (GameObject.FindGameObjectWithTag("LevelThankyou"))
                Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));

            if (UserPrefs.isMultiplayerMode)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:PlayOnline");
                UserPrefs.Save();
                SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            }
            else
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:PlayOffline");
                SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            }
            UserPrefs.Save();

        }
        else if (sender.name.Equals("btn_Restore"))
        {
            // If ads are ignored then restore should be disabled
            if (!UserPrefs.isIgnoreAds)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
                Variables.isBtnRestoreSource = true;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Restore");
            }
        }
        else if (sender.name.Equals("btn_FreeCoins"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            // The flag is set before the rewarded video starts so whatever handles the reward can
            // tell it came from this button.
            Variables.isFreeCoinsBtnSource = true;
            SingletonForScripts<AdsManager>.Instance.ShowRewardedVideo();
        }
        else if (sender.name.Equals("btn_UnlockAll"))
        {

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            // Clears the restore flag so the purchase flow treats this as a buy, not a restore.
            Variables.isBtnRestoreSource = false;
            SingeltonBase<StoreManager>.Instance.PurchaseAll();
        }
    }

    /// <summary>
    /// Switchs the menu.
    /// </summary>
    private void SwitchMenu()
    {
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
    }

    /// <summary>
    /// Buttons the back invoke.
    /// </summary>
    private void ButtonBackInvoke()
    {
        GameObject buyPopUp = GameObject.FindWithTag("BuyPopup");
        if (buyPopUp != null)
        {
            Destroy(buyPopUp);
        }
        UserPrefs.Save();

        if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
        }
        else if (Variables.currentModeType == Variables.ModeType.FREEMODE
                || Variables.currentModeType == Variables.ModeType.KILLERMODE)
        {
            // Free and killer modes step back two menus; other mode types do not switch menus
            // here.
            SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu(2);
        }
        SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0.0f, 0.5f);
    }
}

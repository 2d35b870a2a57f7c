/// <summary>
/// Shows the ad network's ads. A watched rewarded video pays the reward of the source flag in
/// Variables that the button set before asking; with no video ready, the locked-level popup (if
/// open) shows its ad-fail panel and nothing is paid.
/// </summary>
public class AdsManager : SingletonForScripts<AdsManager>
{
    /// <summary>
    /// An interstitial, unless the player bought the game without ads.
    /// </summary>
    public void DisplayAd()
    {
        if (!UserPrefs.isIgnoreAds)
        {
            AdNetwork.ShowInterstitial();
        }
    }

    public void ShowAdOnLevelEnd()
    {
        if (!UserPrefs.isIgnoreAds)
        {
            AdNetwork.ShowInterstitial();
        }
    }

    public void RequestForAd()
    {
        AdNetwork.LoadAds();
    }

    public void ShowRewardedVideo()
    {
        if (AdNetwork.IsRewardedVideoReady())
        {
            AdNetwork.ShowRewardedVideo(OnRewardedVideoWatched);
        }
        else
        {
            // The request is dropped, so its flag must not pay a later video.
            SingeltonBase<GameManager>.Instance.SetVideoAdVariables();
            LockedLevelSkip popup = FindObjectOfType<LockedLevelSkip>();
            if (popup)
            {
                popup.DisplayAdFailPanel();
            }
        }
    }

    private void OnRewardedVideoWatched()
    {
        if (Variables.isGiftBtnSource)
        {
            Variables.isGiftBtnSource = false;
            SingeltonBase<EventHandler>.Instance.ApplyGift();
        }
        else if (Variables.isTextureUnlockBtnSource)
        {
            Variables.isTextureUnlockBtnSource = false;
            UnlockPreviewedSkin();
        }
        else if (Variables.isFreeModeBtnSource)
        {
            Variables.isFreeModeBtnSource = false;
            UserPrefs.unlockFreeAfterLevel = 0;
            UserPrefs.Save();
        }
        else if (Variables.isKillerModeBtnSource)
        {
            Variables.isKillerModeBtnSource = false;
            UserPrefs.unlockMegaAfterLevel = 0;
            UserPrefs.Save();
        }
        else if (Variables.isLevelUnlockBtnFreeSource)
        {
            Variables.isLevelUnlockBtnFreeSource = false;
            SingletonForScripts<RewardManager>.Instance.UnlockAndPlayNextLevel();
        }
        else if (Variables.isFreeCoinsBtnSource)
        {
            Variables.isFreeCoinsBtnSource = false;
            UserPrefs.totalCoins += Constants.REWARDED_VIDEO_COINS_AWARD;
            UserPrefs.Save();
            PlayerBuyController buyController = FindObjectOfType<PlayerBuyController>();
            if (buyController)
            {
                buyController.setTotalCoins();
            }
        }
    }

    /// <summary>
    /// The skin previewed in the menu (PlayerChoiceHandler.tempIndex) becomes unlocked, saved,
    /// selected with its mask, and shown.
    /// </summary>
    private void UnlockPreviewedSkin()
    {
        PlayerChoiceHandler choiceHandler = FindObjectOfType<PlayerChoiceHandler>();
        if (!choiceHandler)
        {
            return;
        }

        int index = choiceHandler.tempIndex;
        UserPrefs.playerTextures[index] = true;
        UserPrefs.Save();
        Variables.selectedTextureIndex = index;
        Variables.GoatMaskNumber = index;
        // The lock icons first: AssignTextureAfterRewardedAd then shows the play button.
        choiceHandler.UpdateTextureButtons();
        choiceHandler.AssignTextureAfterRewardedAd();
    }
}

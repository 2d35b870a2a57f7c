/*
 * Player-selection menu flows: skins, buying players with coins, the out-of-coins popup with its
 * in-app package, and the selection buttons. Tests set coins and unlock arrays in UserPrefs and
 * act through listener methods or PlayerChoiceHandler directly. They confirm saves by reloading
 * preferences, with GoogleIAB's recorded requests and simulated purchase standing in for billing.
 */
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Skins, buying a player, out of coins, the selection menu buttons.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Buy opens BuyPopup and clicks one of its buttons. Callers append Yes or No, so Yes is a
    /// purchase confirmed in the popup.
    /// </summary>
    const string Buy = "call PlayerSelectionMenu PlayerBuyController.onBuyBtnClick\ncall BuyPopup(Clone) BuyPopUpController.onBtnClick @BuyPopup(Clone)/btn_";
    const string Yes = Buy + "Yes";

    /// <summary>
    /// Free mode is set before switching to the next menu, which is expected to show
    /// PlayerSelectionMenu.
    /// </summary>
    void OpenPlayerSelection() =>
        Run("load MenuScene\nstep 0.1\nset Variables.currentModeType FREEMODE\ncall MenuManager MenuManager.SwitchNextMenu\nstep 0.1");

    [Fact]
    public void LockedSkinIsPreviewedThenUnlockedByTheVideo()
    {
        OpenPlayerSelection();
        var choice = Get<PlayerChoiceHandler>("PlayerSelectionMenu");
        // A locked skin is previewed on the menu goat but not selected: selectedTextureIndex stays
        // 0 and the video offer appears.
        choice.Textures(2);
        Assert.Equal("Skin2", Get<SkinnedMeshRenderer>("MenuPlayers/MenuGoat/Body").material.name);
        Assert.True(Active("PlayerSelectionMenu/TextureVideoAdMenu"));
        Assert.Equal(0, Variables.selectedTextureIndex);
        // The video saves skin 2 as unlocked and also sets mask 2. Choosing skin 0 afterwards sets
        // mask 0 and hides Mask2, so the mask follows the chosen skin.
        choice.VideoAddButton();
        UserPrefs.Load();
        Assert.True(UserPrefs.playerTextures[2]);
        Assert.Equal(2, Variables.GoatMaskNumber);
        Assert.True(Active("MenuPlayers/MenuGoat/GoatHead/Mask2"));
        Assert.False(Active("PlayerSelectionMenu/TextureVideoAdMenu"));
        choice.Textures(0);
        Assert.Equal(0, Variables.GoatMaskNumber);
        Assert.False(Active("MenuPlayers/MenuGoat/GoatHead/Mask2"));
    }

    [Fact]
    public void BuyingAPlayerTakesItsPriceOnceOrOpensOutOfCoins()
    {
        OpenPlayerSelection();
        UserPrefs.totalCoins = 6000;
        // With 6000 coins, No changes nothing and Yes opens out of coins, so player 2 costs more
        // than 6000.
        Run("call PlayerSelectionMenu PlayerBuyController.onPlayerBtnClick 2\n" + Buy + "No\nstep 0.1\n" + Yes + "\nstep 0.1");
        Assert.True(Active("LevelOutOfCoins(Clone)"));
        UserPrefs.totalCoins = 9000;
        // Two Yes clicks at 9000 must open only one PurchaseConfirmation. Confirming charges once,
        // taking 9000 down to 1000, saves the unlock and updates the coin text.
        Run(Yes + "\n" + Yes + "\nstep 0.1");
        Assert.Single(GameObject.FindObjectsOfType<PurchaseConfirmationListener>());
        Run("call PurchaseConfirmation(Clone) PurchaseConfirmationListener.onBtnClickYes\nstep 0.1");
        UserPrefs.Load();
        Assert.Equal(1000, UserPrefs.totalCoins);
        Assert.True(UserPrefs.playerUnlockArray[2]);
        Assert.Equal("1000", Get<UnityEngine.UI.Text>("PlayerSelectionMenu/TotalCoins").text);
        Assert.True(Active("PlayerSelectionMenu/UpgradePanel"));
    }

    [Theory]
    [InlineData(false, "$1.99?", Constants.PACKAGE_UNLOCK_ALL_PLAYERS_HIGH)]
    [InlineData(true, "$0.99?", Constants.PACKAGE_UNLOCK_ALL_PLAYERS_LOW)]
    public void OutOfCoinsPriceAndUnpaidPackageFollowUnlockedCount(bool second, string price, string sku)
    {
        OpenPlayerSelection();
        UserPrefs.playerUnlockArray[1] = second;
        UserPrefs.playerID = 2;
        // With a fresh profile's coins, Yes for player 2 opens out of coins, and the menu manager
        // is not available while it is open.
        Run(Yes);
        Assert.Equal(price, Get<UnityEngine.UI.Text>("LevelOutOfCoins(Clone)/Price").text);
        Assert.False(MenuManager.Avaliable);
        // Buying only requests the product, which is read as the last entry in RequestedProducts.
        // No purchase completes, so player 2 stays locked, yet the popup closes and the menu
        // becomes available again.
        Run("call LevelOutOfCoins(Clone) LevelOutofCoinsListener.onBuyBtnClick\nstep 0.1");
        Assert.Equal(sku, GoogleIAB.RequestedProducts[GoogleIAB.RequestedProducts.Count - 1]);
        UserPrefs.Load();
        Assert.False(UserPrefs.playerUnlockArray[2]);
        Assert.True(MenuManager.Avaliable);
        Assert.Empty(GameObject.FindObjectsOfType<LevelOutofCoinsListener>());
    }

    [Fact]
    public void OutOfCoinsGetMoreGoesToStoreAndHomeToTheMainMenu()
    {
        Play(Variables.ModeType.CAREERMODE);
        // Out of coins is reached from the level fail screen here. Get More switches to STORE and
        // closes the popup; Home, from a second out-of-coins popup, shows MainMenu.
        Run("call Manager GameOverManager.LevelFail\nstep 0.1\ncall LevelFail(Clone) LevelFailListener.onUpgradeBtnClick\nstep 0.1");
        UserPrefs.playerID = 1;
        Run(Yes + "\ncall LevelOutOfCoins(Clone) LevelOutofCoinsListener.OnGetMoreBtnClick\nstep 0.1");
        Assert.Equal(GameManager.GameState.STORE, GameManager.Instance.GetCurrentGameState());
        Assert.Empty(GameObject.FindObjectsOfType<LevelOutofCoinsListener>());
        Assert.True(MenuManager.Avaliable);
        Assert.Null(GameObject.FindWithTag("LevelFail"));   // the fail screen is the gameplay scene's
        Run(Yes + "\ncall LevelOutOfCoins(Clone) LevelOutofCoinsListener.OnHomeBtnClick\nstep 0.1");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("PlayerSelectionMenu"));
    }

    [Fact]
    public void SelectionButtonsStepBackGiveFreeCoinsAndPlayFallsBackToPlayerZero()
    {
        Variables.currentModeType = Variables.ModeType.CAREERMODE;
        Run("load MenuScene\nstep 0.1");
        // ChangeState to PLAYERSELECTIONMENU followed by a reload of MenuScene opens the menu
        // straight at player selection.
        GameManager.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.PLAYERSELECTIONMENU);
        Run("load MenuScene\nstep 0.1");
        Assert.True(Active("PlayerSelectionMenu"));
        // In career, Back returns to level selection after 0.6; the free-mode case is covered by
        // FreeModeBackSkipsLevelSelection.
        Run("call PlayerSelectionMenu SelectionMenuButtonHandler.onBtnClick @PlayerSelectionMenu/btn_Back\nstep 0.6");
        Assert.True(Active("LevelSelectionMenu"));
        // FreeCoins takes the shown total to 200 from the fresh profile.
        Run("call MenuManager MenuManager.SwitchNextMenu\nstep 0.1\ncall PlayerSelectionMenu SelectionMenuButtonHandler.onBtnClick @PlayerSelectionMenu/btn_FreeCoins");
        Assert.Equal("200", Get<UnityEngine.UI.Text>("PlayerSelectionMenu/TotalCoins").text);
        // A playerID of 3 is replaced by 0 when Play is pressed. The gameplay scene becomes active
        // after 1.1.
        UserPrefs.playerID = 3;
        Run("call PlayerSelectionMenu SelectionMenuButtonHandler.onBtnClick @PlayerSelectionMenu/btn_Play\nstep 1.1");
        Assert.Equal(0, UserPrefs.playerID);
        Assert.Equal(Constants.SCENE_EPISODE1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FreeModeBackSkipsLevelSelection()
    {
        OpenPlayerSelection();
        Run("call PlayerSelectionMenu SelectionMenuButtonHandler.onBtnClick @PlayerSelectionMenu/btn_Back\nstep 0.6");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("LevelSelectionMenu"));
    }

    [Fact]
    public void UnlockAllGrantsOnlyOnBillingSuccessWhichClosesTheSkinMenu()
    {
        OpenPlayerSelection();
        // UnlockAll only starts a purchase, so the last player and skin stay locked. They are
        // saved as unlocked once SimulatePaidPurchaseForTest reports the HIGH package paid, which
        // also closes the skin video menu opened by previewing skin 2.
        Run("call PlayerSelectionMenu PlayerChoiceHandler.Textures 2\ncall PlayerSelectionMenu SelectionMenuButtonHandler.onBtnClick @PlayerSelectionMenu/btn_UnlockAll");
        Assert.False(UserPrefs.playerUnlockArray[5]);
        Assert.False(UserPrefs.playerTextures[4]);
        GoogleIAB.SimulatePaidPurchaseForTest(Constants.PACKAGE_UNLOCK_ALL_PLAYERS_HIGH);
        UserPrefs.Load();
        Assert.True(UserPrefs.playerUnlockArray[5]);
        Assert.True(UserPrefs.playerTextures[4]);
        Assert.False(Active("PlayerSelectionMenu/TextureVideoAdMenu"));
    }
}

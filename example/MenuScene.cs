/*
 * Builds the menu scene and registers factories for the prefabs the scripts load by path.
 * BuildMenu creates the cameras, the menu manager, the three menus it switches between, a preview
 * goat, the referrer and a toast, and leaves only the main menu active. RegisterPrefabs maps each
 * path to a function that builds a fresh object. The props reuse Prop and PropRow, so they match
 * the placed row. Referrer is both called directly and registered as a factory, so the scene copy
 * and a loaded copy have the same shape.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene and the prefabs the scripts load with Resources.Load.
/// </summary>
public static partial class Scenes
{
    static void BuildMenu()
    {
        Obj("Main Camera", null, "MainCamera", typeof(Camera));
        Obj("ParticleCamera", null, null, typeof(Camera));
        var menus = Obj("MenuManager").AddComponent<MenuManager>();
        menus.transitionImage = Picture("Transition", menus.transform);
        // The transition image starts as fully transparent black (alpha 0).
        menus.transitionImage.color = new Color(0f, 0f, 0f, 0f);
        SubMenu();

        // The main menu gets four buttons: career, free, killer and settings.
        GameObject main = Obj("MainMenu", null, "MainMenu", typeof(ModeSelectionListner));
        foreach (string name in new[] { "btn_Career", "btn_Free", "btn_Killer", "btn_Settings" })
            Press(name, main.transform);
        GameObject levels = Obj("LevelSelectionMenu", null, "LevelSelectionMenu");
        var levelMenu = levels.AddComponent<MainMenuListener>();
        levelMenu.Text = new[] { Label("Title", levels.transform, "Levels") };
        levelMenu.Images = new[] { Picture("Panel", levels.transform) };
        levels.AddComponent<LevelSelectionMenuListener>().glowImage = Picture("Glow", levels.transform);
        // One button is made per level, from Level0 to Level(NUMBER_OF_LEVELS - 1).
        Many(Constants.NUMBER_OF_LEVELS, i => Press("Level" + i, levels.transform));

        GameObject players = Obj("PlayerSelectionMenu", null, "PlayerSelectionMenu");
        Transform p = players.transform;
        var buy = players.AddComponent<PlayerBuyController>();
        buy.buyPanel = Obj("BuyPanel", p);
        buy.upgradePanel = Obj("UpgradePanel", p);
        buy.totalCoinsText = Label("TotalCoins", p);
        Press("btn_Buy", buy.buyPanel.transform);
        // One button is made per entry in PLAYER_PRICES, so adding a price adds a player button.
        Many(Constants.PLAYER_PRICES.Length, i => Press("Player" + i, p));
        players.AddComponent<SelectionMenuButtonHandler>();
        foreach (string name in new[] { "btn_Back", "btn_Play", "btn_Restore", "btn_FreeCoins", "btn_UnlockAll" })
            Press(name, p);
        var choice = players.AddComponent<PlayerChoiceHandler>();
        // Five video icons and five texture buttons are created in the same order, so index i of
        // each array matches.
        choice.videoAdImages = Many(5, i => Picture("VideoIcon" + i, p));
        choice.textureButtons = Many(5, i => Press("Texture" + i, p));
        choice.allMaterials = Skins();
        choice.textureVideoAdMenu = Obj("TextureVideoAdMenu", p);
        choice.PlayButton = Obj("PlayButton", p);
        choice.PurchaseAll = Obj("PurchaseAll", p);
        // The menus are held in the order main, levels, players. The last two are deactivated, so
        // only the main menu shows at start.
        menus.menus = new[] { main, levels, players };
        levels.SetActive(false);
        players.SetActive(false);

        GameObject goats = Obj("MenuPlayers", null, "MenuPlayers");
        GameObject goat = Obj("MenuGoat", goats.transform);
        Obj("Body", goat.transform, null, typeof(SkinnedMeshRenderer));
        Transform head = Head(goat.transform);
        // The same head transform is given to the preview goat's controller and to the choice
        // handler.
        goat.AddComponent<MenuPlayerController>().Goathead = head;
        choice.goatHead = head;

        GameObject ads = Obj("TapdaqUIManager", null, "TapdaqUIManager");
        // The manager's Overall reference points to its own CPOverall child.
        ads.AddComponent<TapdaqUIManager>().Overall = Obj("CPOverall", ads.transform);

        // This scene copy of the referrer is the one other menus find by its tag.
        Referrer();

        // The toast's message label sits under a panel that has a CanvasGroup.
        GameObject toast = Obj("Toast", null, null, typeof(Toast));
        GameObject panel = Obj("Panel", toast.transform, null, typeof(CanvasGroup));
        Label("Message", panel.transform);
    }

    /// <summary>
    /// Each call stores a factory that builds the prefab when it is loaded. Nothing is built during
    /// registration itself.
    /// </summary>
    static void RegisterPrefabs()
    {
        for (int i = 0; i < PropRow.GetLength(0); i++)
        {
            // Copying the row into locals declared inside the loop gives each lambda its own name
            // and tag. Capturing i instead would leave every lambda reading the final value of i.
            string name = PropRow[i, 0], tag = PropRow[i, 1];
            Resources.Register("Props/" + name, () => Prop(name, tag));
        }
        // The loadable car matches the moving car's 2 × 1.5 × 4 box, paint and layer 17, so the
        // hook can grapple it.
        Resources.Register("Props/Car", () =>
        {
            GameObject car = Obj("Car", null, "Car", typeof(MeshRenderer), typeof(Rigidbody), typeof(CarPhysics));
            car.GetComponent<MeshRenderer>().material = new Material("CarPaint");
            car.layer = 17;
            Box(car, 2, 1.5f, 4);
            return car;
        });
        // A foreach variable is fresh on each iteration, so each factory keeps its own effect
        // name.
        foreach (string effect in new[] { "GrenadeExplosion", "Sparks", "Explosion", "Blood" })
            Resources.Register("Effects/" + effect, () => Obj(effect));
        // GoatRagdoll0 to GoatRagdoll4 match the five paths BuildWorld loads for the online data.
        foreach (string ragdoll in Many(5, i => "GoatRagdoll" + i))
            Resources.Register("Ragdolls/" + ragdoll, () => Obj(ragdoll));

        // The method group is registered directly, so loading Referrer builds the same object
        // BuildMenu does.
        Resources.Register("Referrer", Referrer);
        Resources.Register("DGPRRevokePanel", () => Obj("DGPRRevokePanel"));

        Resources.Register("uGUIMenus/LevelExit", () =>
        {
            GameObject menu = Obj("LevelExit", null, "LevelExit", typeof(Animator));
            var exit = menu.AddComponent<LevelExitListener>();
            Transform m = menu.transform;
            // Home and resume also get a RectTransform.
            exit.btn_Home = Press("btn_Home", m);
            exit.btn_resume = Press("btn_Resume", m);
            exit.btn_restart = Press("btn_Restart", m);
            exit.btn_Home.gameObject.AddComponent<RectTransform>();
            exit.btn_resume.gameObject.AddComponent<RectTransform>();
            exit.ObjectiveText = Label("Objective", m);
            exit.MainPanel = menu.GetComponent<Animator>();
            exit.DefaultPanel = Obj("DefaultPanel", m);
            exit.disconnectedPanel = Obj("DisconnectedPanel", m);
            exit.disconnectedPanel.SetActive(false);
            // The sound and music buttons are identified by these tags.
            Press("btnSound", m).tag = "btnSound";
            Press("btnMusic", m).tag = "btnMusic";
            Obj("TiltSensitivity", m, null, typeof(Scrollbar));
            // The listener sits on the buttons too (Start and BtnOnClick branch on the name), wired as the root's.
            foreach (GameObject button in new[] { exit.btn_Home.gameObject, exit.btn_resume.gameObject, exit.btn_restart.gameObject, Press("btnCancel", m).gameObject })
            {
                // Each of the four buttons, including btnCancel created inline here, gets its own
                // listener with copies of the root listener's references.
                var listener = button.AddComponent<LevelExitListener>();
                (listener.btn_Home, listener.btn_resume, listener.btn_restart, listener.ObjectiveText) = (exit.btn_Home, exit.btn_resume, exit.btn_restart, exit.ObjectiveText);
                (listener.MainPanel, listener.DefaultPanel, listener.disconnectedPanel) = (exit.MainPanel, exit.DefaultPanel, exit.disconnectedPanel);
            }
            return menu;
        });
        Resources.Register("uGUIMenus/LevelFail", () =>
        {
            GameObject menu = Obj("LevelFail", null, "LevelFail", typeof(LevelFailListener));
            Label("Title", menu.transform, "Level Failed");
            return menu;
        });
        Resources.Register("uGUIMenus/LockedLevelSkip", () =>
        {
            GameObject menu = Obj("LockedLevelSkip", null, "LockedLevelSkip", typeof(CanvasGroup));
            var skip = menu.AddComponent<LockedLevelSkip>();
            // Both panels are private serialized fields, so they are set by name through Private.
            Private(skip, "unlockPanel", Obj("UnlockPanel", menu.transform));
            Private(skip, "adFailPanel", Obj("AdFailPanel", menu.transform));
            return menu;
        });
        Resources.Register("uGUIMenus/PurchaseConfirmation", () =>
            Obj("PurchaseConfirmation", null, "PurchaseConfirmation", typeof(PurchaseConfirmationListener)));
        Resources.Register("uGUIMenus/LevelOutOfCoins", () =>
        {
            GameObject menu = Obj("LevelOutOfCoins", null, "LevelOutOfCoins");
            menu.AddComponent<LevelOutofCoinsListener>().buy_price = Label("Price", menu.transform);
            return menu;
        });
        Resources.Register("uGUIMenus/BuyPopup", () =>
        {
            GameObject popup = Obj("BuyPopup", null, "BuyPopup", typeof(Canvas));
            popup.AddComponent<BuyPopUpController>().buyText = Label("BuyText", popup.transform);
            Press("btn_Yes", popup.transform);
            Press("btn_No", popup.transform);
            return popup;
        });
        Resources.Register("uGUIMenus/LevelObjective", () =>
        {
            GameObject objective = Obj("LevelObjective", null, null, typeof(Animator));
            var objectiveListener = objective.AddComponent<LevelObjectiveListener>();
            objectiveListener.MissionText = Label("MissionText", objective.transform);
            objectiveListener.MissionText2 = Label("MissionText2", objective.transform);
            objectiveListener.PanelAnimator = objective.GetComponent<Animator>();
            return objective;
        });
        Resources.Register("uGUIMenus/VideoAd", () =>
        {
            GameObject video = Obj("VideoAd", null, "VideoAd");
            Image freeText = Picture("FreeModeText", video.transform), killerText = Picture("KillerModeText", video.transform);
            freeText.enabled = killerText.enabled = false;
            // The root and its cancel button each get a VideoAdConfirmation, and both point at the
            // same two hidden mode texts.
            foreach (GameObject holder in new[] { video, Press("btn_Cancel", video.transform).gameObject })
            {
                var confirmation = holder.AddComponent<VideoAdConfirmation>();
                confirmation.FreeModeText = freeText;
                confirmation.KillerModeText = killerText;
            }
            return video;
        });
        Resources.Register("uGUIMenus/LevelSettings", () =>
        {
            GameObject settings = Obj("LevelSettings", null, "LevelSettings");
            Press("btn_Cancel", settings.transform);
            Press("SoundToggle", settings.transform).tag = "btnSound";
            Press("MusicToggle", settings.transform).tag = "btnMusic";
            Press("Privacy", settings.transform);
            // Only the direct children, the four buttons, get a listener. The root does not.
            foreach (Transform button in settings.transform)
                button.gameObject.AddComponent<LevelSettingsListener>();
            return settings;
        });
        Resources.Register("uGUIMenus/RateUsConfirmation", () =>
            Obj("RateUsConfirmation", null, null, typeof(RateUsConfirmationListener)));
        Resources.Register("uGUIMenus/LevelRateUs", () =>
        {
            GameObject menu = Obj("LevelRateUs", null, "RateUs", typeof(LevelRateUsListener));
            Transform m = menu.transform;
            Transform stars = Obj("StarsPanel", m, "StarsPanel").transform, filled = Obj("FilledStars", m).transform, empty = Obj("EmptyStars", m).transform;
            // For stars 1 to 5, the StarsPanel image is disabled, the filled image is hidden and
            // the empty image stays visible. Each star button gets a RateUsContoller.
            for (int i = 1; i <= 5; i++)
            {
                Picture("Image" + i, stars).enabled = false;
                Picture("Image" + i, filled).gameObject.SetActive(false);
                Picture("Image" + i, empty);
                Press("Star" + i, m).gameObject.AddComponent<RateUsContoller>();
            }
            // These four buttons each get their own listener in addition to the root's.
            foreach (string name in new[] { "btn_Never", "btn_Later", "btn_Cancel", "btn_Review" })
                Press(name, m).gameObject.AddComponent<LevelRateUsListener>();
            return menu;
        });
    }

    /// <summary>The "Referrer" prefab; the menu scene holds one, which the purchase confirmation finds by tag.</summary>
    static GameObject Referrer()
    {
        var referrer = Obj("Referrer", null, "Referrer").AddComponent<ReferenceScript>();
        // The order is sound-on, sound-off, music-on, music-off, one sprite per toggle state.
        referrer.sprites = new[] { new Sprite("sound-on"), new Sprite("sound-off"), new Sprite("music-on"), new Sprite("music-off") };
        return referrer.gameObject;
    }

    /// <summary>An inspector value of a [SerializeField] private field.</summary>
    static void Private(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
}

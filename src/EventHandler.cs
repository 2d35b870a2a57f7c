/*
 * Runs the in-game HUD for the local player. Start arranges panels and buttons for the current
 * mode (career, free, killer, multiplayer) and caches the player's components. Button handlers
 * pass presses on to the player's controllers. Update drives the free-mode gift timer, the
 * killer-mode countdown and the car popup. The boosterActive flag is shared across methods:
 * driving, the jetpack, the missile, the suicide jacket and attaching a ragdoll set it, and it
 * blocks gifts and the jetpack and missile presses. XP rewards pass from XpBarReward through
 * XpBarFilling to UpdateScore and ScoreUpdationCoroutine, which save the total and count the shown
 * score up.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Utility;

/// <summary>
/// Other code, including this class in CarDriveExitCarButtonPress and MissileButtonPress, reaches
/// the running instance as SingeltonBase&lt;EventHandler&gt;.Instance.
/// </summary>
public class EventHandler : SingeltonBase<EventHandler>
{
    #region Varialbes Declarations
    /// <summary>
    /// Awake fills this from the children of alertImagesParent through Refrences.GetPoints and then
    /// hides every entry.
    /// </summary>
    [HideInInspector] public GameObject[] alertImages;
    public GameObject alertImagesParent;
    public GoatItemsToEat CurrentObjectToEat;
    /// <summary>
    /// These properties look up PlayerWeaponsController on UserPrefs.LocalPlayer on every read and
    /// cache nothing, so the local player must exist whenever they are read.
    /// </summary>
    public Transform GoatHead { get => UserPrefs.LocalPlayer.GetComponent<PlayerWeaponsController>().GoatHead; }
    public Transform JetpackGoatHead { get => UserPrefs.LocalPlayer.GetComponent<PlayerWeaponsController>().JetpackGoatHead; }
    public SkinnedMeshRenderer GoatRenderer { get => UserPrefs.LocalPlayer.GetComponent<PlayerWeaponsController>().GoatRenderer; }
    public SkinnedMeshRenderer jetpackGoatRenderer { get => UserPrefs.LocalPlayer.GetComponent<PlayerWeaponsController>().jetpackGoatRenderer; }
    public GameObject jetPackGoat { get => UserPrefs.LocalPlayer.GetComponent<PlayerWeaponsController>().jetPackGoat; }
    private GameObject player;
    private Animator playerAnimator;
    private PlayerController playerController;
    private SkinnedMeshRenderer playerRenderer;
    private Rigidbody playerRigidbody;
    private Image[] LoadingImages;
    private Text[] LoadingText;
    /// <summary>
    /// Stays true while XpBarFilling runs, so rewards that arrive during the animation are added to
    /// the same xpRewardAmount instead of starting a new animation.
    /// </summary>
    private bool isXpBarAwarded;
    private bool attachObjectToggle;
    private bool slowMotionCamEffect;
    /// <summary>
    /// Holds the reward currently on show; UpdateScore adds it to the saved total once the bar
    /// animation ends.
    /// </summary>
    private int xpRewardAmount;
    /// <summary>
    /// questPanelMoveIn flips on each quest button press, while the properties flag is read back
    /// from the panel's real active state.
    /// </summary>
    private bool questPanelMoveIn, propertiesPanelMoveIn;
    private Vector2 questPanelTargetValue, propertiesPanelTargetValue;
    private Collider[] overlapSphereColliders;
    private SmoothFollow smoothFollow;
    public ETCJoystick joyStick;
    /// <summary>
    /// Start fills these with every Text and Image under this object, inactive ones included;
    /// OnPauseClick fades them and GetText/GetImages hand them out (both return null before Start).
    /// </summary>
    private Text[] Text;
    public Text GunName;
    //Vairables For Gun
    public GameObject GunTimer;
    /// <summary>
    /// Seconds left before the next free-mode gift check; Start sets it to 10 and Update resets it
    /// to 90 or 20.
    /// </summary>
    private float GiftTimer;
    private float KillerModeTimer;
    /// <summary>
    /// While true, Update stops counting GiftTimer down, so only one gift button is offered at a
    /// time; ApplyGift clears it.
    /// </summary>
    private bool giftPresented;
    private int randomNumber;
    private Image[] Images;
    private Transform mainCamera;
    /// <summary>
    /// Child named "SlowMotionPoint" under the player; Update eases the camera toward it while
    /// slowMotionCamEffect is set.
    /// </summary>
    private Transform slowMotionEffectPoint;

    #region GameObjects
    [HideInInspector] public GameObject carToDrive;
    public GameObject MiniMap;
    public GameObject LoadingImage;
    public GameObject fullBloodScreen;
    public GameObject questCompletedPopup;
    public GameObject xpRewardPrefab;
    public GameObject throwButton;
    public GameObject ferrisButton;
    public GameObject carDriveButton;
    public GameObject carExitButton;
    public GameObject AttachHumanButton;
    public GameObject DeattachHumanButton;
    public GameObject jetPackPickUpButton;
    public GameObject rocketPickupButton;
    public GameObject sucidePickupButton;
    public GameObject FadingImage;
    public GameObject timeToCompleteLevelUI;
    public GameObject giftButton;
    public GameObject AttackButton;
    public GameObject JumpButton;
    public GameObject carPopup;
    public GameObject targetCountPrefab;
    public GameObject xpCountPrefab;
    public GameObject HookBtn;
    public GameObject sucideJacket;
    public GameObject PlayerCountObject;
    #endregion
    #region UI Elements
    public Image xpForegeound;
    public Text xpText;
    public Text scoreText;
    public Text timeToCompleteLevelText;
    public Text destroyObjectText;
    public Text sucideCountDown;
    public Text TargetsLeftText;
    public GameObject questPanel;
    public GameObject propertiesPanel;
    public GameObject propertiesPanelButton;
    public GameObject questPanelButton;
    public Button GernadeBtn;
    public Button FireBtn;
    public LineRenderer lineRenderer;
    public Image Loadingstrip;
    public Text PlayerInRoomText;
    #endregion
    #region Booleans
    private bool killerModeTimeUp;
    private int Counter;
    #endregion
    #region GiftMenu
    public GameObject giftMenu;
    public Image ImageForGiftsInGiftMenu;
    #endregion
    #region Arrays
    public Image[] propertiesPanelGiftImages;
    public Button[] propertiesPanelButtons;
    public Sprite[] giftSprites;
    public Material[] GoatMaterial;
    #endregion
    #endregion

    /// <summary>
    /// Flipped on every QuestCompletedOK, so the level-end ad plays on the first confirm, the
    /// third, the fifth and so on.
    /// </summary>
    private bool showAdOnQuestComplete;

    /// <summary>
    /// Returns the array gathered in Start, not a new copy.
    /// </summary>
    public Text[] GetText() => Text;

    public Image[] GetImages() => Images;

    private void Awake()
    {
        // Awake runs before Start, so the loading overlay and the empty XP bar are in place before
        // any mode setup.
        showAdOnQuestComplete = true;
        xpForegeound.fillAmount = 0;
        // The overlay is shown here, and its Images and Texts are saved so that
        // DisableLoadingImage can fade them one second after Start.
        LoadingImage.SetActive(true);
        LoadingImages = LoadingImage.GetComponentsInChildren<Image>();
        LoadingText = LoadingImage.GetComponentsInChildren<Text>();
        alertImages = SingletonForScripts<Refrences>.Instance.GetPoints(alertImagesParent, alertImages);
        foreach (GameObject image in alertImages)
            image.SetActive(false);
    }

    private void Start()
    {
        // The PlayerStats cached here feeds the health bar in Update; outside multiplayer the
        // player count and health objects are hidden instead.
        if (UserPrefs.isMultiplayerMode)
        {
            MiniMap.SetActive(true);
            stats = UserPrefs.LocalPlayer.GetComponent<PlayerStats>();
        }
        else
        {
            MiniMap.SetActive(false);
            PlayerCountObject.SetActive(false);
            PlayerHealthObj.SetActive(false);
        }
        // After 5 seconds RevertLoadingStrip clears Variables.isLoadingSpinner.
        Invoke("RevertLoadingStrip", 5);
        GunName.text = string.Empty;
        Counter = 0;
        GiftTimer = 10;
        killerModeTimeUp = false;
        giftPresented = false;
        isXpBarAwarded = false;
        questPanelMoveIn = false;
        attachObjectToggle = false;
        slowMotionCamEffect = false;
        boosterActive = false;
        Variables.isDrivingCar = false;
        xpText.text = "0";
        destroyObjectText.text = string.Empty;
        sucideCountDown.text = string.Empty;
        // Update counts this down in killer mode; the label starts at the full value.
        KillerModeTimer = UserPrefs.KillerModeTime;
        timeToCompleteLevelText.text = string.Empty + KillerModeTimer;
        scoreText.text = DecideTextPlacing(UserPrefs.totalScore);
        // Pause, the gift menu and the suicide jacket change the time scale, so it is set back to
        // normal when a scene starts.
        Time.timeScale = 1;
        timer = Constants.driveTime;
        // Passing true includes inactive children, so hidden panels also take part in the pause
        // fade.
        Images = GetComponentsInChildren<Image>(true);
        Text = GetComponentsInChildren<Text>(true);
        mainCamera = Camera.main.transform;
        player = UserPrefs.LocalPlayer;
        slowMotionEffectPoint = player.transform.Find("SlowMotionPoint");
        playerAnimator = player.GetComponent<Animator>();
        playerController = player.GetComponent<PlayerController>();
        playerRenderer = player.GetComponentInChildren<SkinnedMeshRenderer>();
        smoothFollow = Camera.main.GetComponent<SmoothFollow>();
        playerRigidbody = player.GetComponent<Rigidbody>();
        Invoke("DisableLoadingImage", 1);
        giftButton.SetActive(false);
        giftMenu.SetActive(false);
        questPanel.SetActive(false);
        propertiesPanel.SetActive(false);
        // On levels one and two the hook is hidden when neither the aim tutorial flag nor the
        // grapple tutorial flag is set.
        if (UserPrefs.currentLevel.Equals(Constants.Levels.LEVEL_ONE) || UserPrefs.currentLevel.Equals(Constants.Levels.LEVEL_TWO))
            if (!UserPrefs.AimTutorial && !UserPrefs.GrappleTutorial)
                Disable_GrappleFunctionality();
        // Career layout needs both the CareerMode flag and the CAREERMODE type, and free layout
        // needs the flag off and FREEMODE. Every other mix, killer mode included, falls through to
        // the timed layout.
        if (SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            Constants.driveTime = 40;
            targetCountPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector2(543.1f, 347);
            xpCountPrefab.SetActive(false);
            timeToCompleteLevelUI.SetActive(false);
            TargetsLeftText.text = string.Empty;
            propertiesPanelButton.SetActive(false);
            questPanelButton.SetActive(false);
        }
        else if (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            timeToCompleteLevelUI.SetActive(false);
            targetCountPrefab.SetActive(false);
            TargetsLeftText.gameObject.SetActive(false);
            UpdatePropertiesPanel();
        }
        else
        {
            timeToCompleteLevelUI.SetActive(true);
            TargetsLeftText.gameObject.SetActive(false);
            propertiesPanelButton.SetActive(false);
            questPanelButton.SetActive(false);
            Debug.Log("Inside Killer Mode");
        }

        // Runs after the mode branches, so in multiplayer these buttons and the timer stay hidden
        // whichever branch ran.
        if (UserPrefs.isMultiplayerMode)
        {
            propertiesPanelButton.SetActive(false);
            giftButton.SetActive(false);
            timeToCompleteLevelUI.SetActive(false);
            questPanelButton.SetActive(false);
        }
    }

    public void OnAttackButtonPress() => playerController.Attack();

    /// <summary>
    /// Jump presses are ignored while the player is on water.
    /// </summary>
    public void OnJumpButtonPress()
    {
        if (!playerController.isPlayerOnWater())
            playerController.JumpFunction();
    }

    /// <summary>
    /// Zeroes playerBody's x and y, fades the HUD through FadeInOut and opens the pause menu. Time
    /// is frozen only outside multiplayer, where the session goes on without this client.
    /// </summary>
    public void OnPauseClick()
    {
        SingletonForScripts<Refrences>.Instance.playerBody.x = 0;
        SingletonForScripts<Refrences>.Instance.playerBody.y = 0;
        SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0.0f, 0.5f);
        if (!UserPrefs.isMultiplayerMode)
            Time.timeScale = 0f;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
        SingletonForScripts<AdsManager>.Instance.DisplayAd();
    }

    private void ShowAd()
    {
    }

    private void RevertLoadingStrip() => Variables.isLoadingSpinner = false;

    /// <summary>
    /// The overlay is destroyed 0.6 seconds after its fade starts, so it is gone for good after the
    /// first load.
    /// </summary>
    private void DisableLoadingImage()
    {
        SingletonForScripts<FadeInOut>.Instance.CrossFade(LoadingText, LoadingImages, 0.0f, 0.5f);
        Destroy(LoadingImage, 0.6f);
    }

    private void playerDeathEffectEnabled() 
    {
        // The last argument true makes the fade ignore the time scale, so the blood screen still
        // reaches full alpha over 2 seconds even if time is slowed or stopped.
        fullBloodScreen.GetComponent<Image>().CrossFadeAlpha(1.0f, 2.0f, true);        
    }

    /// <summary>
    /// Restores time and control before the popup closes; the ad request follows 5 seconds later
    /// through InvokeAdRequest, in scaled time.
    /// </summary>
    public void QuestCompletedOK()
    {
        Time.timeScale = 1;
        playerController.isControl = true;
        questCompletedPopup.SetActive(false);
        if(showAdOnQuestComplete)
        {
            SingletonForScripts<AdsManager>.Instance.ShowAdOnLevelEnd();
            // InvokeAdRequest raises UserPrefs.freeModePlayCount and requests the next ad after
            // the level-end ad has been shown.
            Invoke("InvokeAdRequest", 5);
        }
        showAdOnQuestComplete = !showAdOnQuestComplete;
    }

    public void OnClickDrinkButton()
    {
        playerController.EnableDrunkMode();
        SingletonForScripts<Refrences>.Instance.DrinkButton.SetActive(false);
        if (CurrentObjectToEat)
            CurrentObjectToEat.DisableObject();
    }

    private void InvokeAdRequest()
    {
        UserPrefs.freeModePlayCount++;
        SingletonForScripts<AdsManager>.Instance.RequestForAd();
    }

    public void ThrowButton(bool value)
    {
        throwButton.SetActive(value);
    }

    public void FerrisButton(bool value)
    {
        ferrisButton.SetActive(value);
    }

    public void TargetLeftTextVariations()
    {

    }

    private void EmptyTargetLeftText() => TargetsLeftText.text = string.Empty;

    /// <summary>
    /// Rewards only outside career mode in free or killer mode. The first call starts the bar with
    /// a roll between rewardAmount and twice it, upper bound excluded: a reward of 10 gives 10 to
    /// 19. Calls during the animation add more with integer-divided bounds, e.g. 10 gives bounds 5
    /// and 2.
    /// </summary>
    public void XpBarReward(int rewardAmount)
    {
        if ((!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.FREEMODE) ||
            (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.KILLERMODE))
        {
            if (!isXpBarAwarded)
            {
                xpRewardPrefab.SetActive(true);
                xpForegeound.fillAmount = 0;
                isXpBarAwarded = true;
                xpRewardAmount = Random.Range(rewardAmount, rewardAmount * 2);
                xpText.fontSize = 35;
                // The last run faded the text to alpha 0, so it is set back to full at once
                // (duration 0) before new text is shown.
                xpText.CrossFadeAlpha(1, 0.0f, true);
                xpText.text = xpRewardAmount + " XP's";
                StartCoroutine(XpBarFilling());

            }
            else
            {
                xpRewardAmount += Random.Range(rewardAmount / 2, rewardAmount / 4);
                xpText.text = xpRewardAmount + " XP's";
            }
        }
    }

    /// <summary>
    /// Fills the bar in 0.01 steps with a 0.01 s wait each, about 100 waits and at least one frame
    /// each, then grows the font one point per step from 35 to 61. After a further second it hides
    /// the reward and banks xpRewardAmount through UpdateScore. Image clamps fillAmount to 1, so
    /// the first loop ends.
    /// </summary>
    private IEnumerator XpBarFilling()
    {
        
        while (xpForegeound.fillAmount < 1)
        {
            yield return new WaitForSeconds(0.01f);
            xpForegeound.fillAmount += 0.01f;
        }
        xpText.CrossFadeAlpha(0, 1.5f, true);
        while (xpText.fontSize <= 60)
        {
            yield return new WaitForSeconds(0.01f);
            xpText.fontSize++;
        }
        yield return new WaitForSeconds(1);
        isXpBarAwarded = false;
        xpRewardPrefab.SetActive(false);
        
        // Runs after the animation, so any amounts added by later XpBarReward calls during it are
        // included in the banked total.
        UpdateScore();
    }

    /// <summary>
    /// True while ScoreUpdationCoroutine counts up, so a second UpdateScore only moves the target
    /// and does not start a second counter.
    /// </summary>
    bool isUpdatingScore;
    /// <summary>
    /// If a count-up is already running, the target is raised and saved at once. The running
    /// coroutine reads targetScore on every step.
    /// </summary>
    public void UpdateScore()
    {
        if (!isUpdatingScore)
        {
            isUpdatingScore = true;
            targetScore = UserPrefs.totalScore + xpRewardAmount;
            StartCoroutine(ScoreUpdationCoroutine());
        }
        else 
        {
            // totalScore already holds the target saved when the running count began, so each call
            // stacks on it: a total of 100 and a reward of 20 give 120.
            targetScore = UserPrefs.totalScore + xpRewardAmount;
            UserPrefs.totalScore = targetScore;
            UserPrefs.Save();
        }
    }

    public int targetScore;
    /// <summary>
    /// Saves the new total first, so it is stored even if the count-up is cut short, then raises
    /// the shown score by one every 0.01 s. Going from 100 to 120 takes 20 steps. Because
    /// targetScore is read again on each pass, a target raised by UpdateScore lengthens the same
    /// loop.
    /// </summary>
    IEnumerator ScoreUpdationCoroutine()
    {
        int displayedScore = UserPrefs.totalScore;
        UserPrefs.totalScore = targetScore;
        UserPrefs.Save();
        while (displayedScore < targetScore)
        {
            yield return new WaitForSeconds(.01f);
            displayedScore++;
            scoreText.text = DecideTextPlacing(displayedScore);
        }
        isUpdatingScore = false;
    }


    /// <summary>
    /// Pads the score to four characters: 7 becomes "   07", 42 becomes "   42", 512 becomes "
    /// 512", and 1234 or more is shown as it is.
    /// </summary>
    private string DecideTextPlacing(int score)
    {
        if (score < 10)
            return "   0" + score.ToString();
        else if (score < 100)
            return "   " + score.ToString();
        else if (score < 1000)
            return " " + score.ToString();
        else
            return score.ToString();
    }

    public void carDriveButtonAvaliability(bool value) => carDriveButton.SetActive(value);

    /// <summary>
    /// The fade starts, the player is told to enter at once, and the HUD and camera swap in
    /// CarDrive 1 second later, when the fading image has reached full alpha.
    /// </summary>
    public void CarDriveEnterCarButtonPress()
    {
        if (Variables.currentModeType.Equals(Variables.ModeType.CAREERMODE))
            timeToCompleteLevelUI.SetActive(false);
        FadeInOutEffectForFadingImage();
        Invoke("CarDrive", 1);
        playerController.OnClickEnterCar();
    }


    /// <summary>
    /// Setting boosterActive blocks gifts, the jetpack and the missile while driving. The name
    /// check sends any car whose name has "Jeep" in it to DrivingJeep and every other car to
    /// DrivingTractor, and Update uses these flags for the stalled-car popup.
    /// </summary>
    private void CarDrive()
    {
        boosterActive = true;
        JumpButton.SetActive(false);
        FireBtn.gameObject.SetActive(false);
        // Releases a held fire button, since the fire button is hidden next and would not send its
        // own release.
        OnFireBtnUp();
        GunTimer.SetActive(false);
        AttackButton.SetActive(false);
        Disable_GrappleFunctionality();
        EnableCarControls(true);
        carDriveButton.SetActive(false);
        carExitButton.SetActive(true);
        // SmoothFollow and VehicleCameraController are swapped here and swapped back in CarExit,
        // so exactly one of them drives the camera.
        Camera.main.GetComponent<SmoothFollow>().enabled = false;
        Camera.main.GetComponent<VehicleCameraController>().enabled = true;
        Camera.main.GetComponent<VehicleCameraController>().target = carToDrive.transform;
        if (carToDrive.name.Contains("Jeep"))
            DrivingJeep = true;
        else
            DrivingTractor = true;

    }

    /// <summary>
    /// The driving flags clear at once, which stops Update showing the car popup during the 0.5 s
    /// before CarExit runs.
    /// </summary>
    public void CarDriveExitCarButtonPress()
    {
        DrivingJeep = DrivingTractor = false;
        SingeltonBase<EventHandler>.Instance.FadeInOutEffectForFadingImage();
        Invoke("CarExit", 0.5f);
        playerController.OnClickExitCar();
    }


    /// <summary>
    /// Undoes CarDrive. The fire button comes back only if a goat mask above 0 or the guns booster
    /// is active, and the gun timer only if gun time remains. carToDrive itself is left set.
    /// </summary>
    private void CarExit()
    {
        JumpButton.SetActive(true);
        AttackButton.SetActive(true);
        SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource();
        EnableCarControls(false);
        Camera.main.GetComponent<VehicleCameraController>().enabled = false;
        Camera.main.GetComponent<SmoothFollow>().enabled = true;
        carExitButton.SetActive(false);
        boosterActive = false;
        Enable_GrappleFunctionality();
        Variables.isDrivingCar = false;
        if (Variables.GoatMaskNumber > 0 || Variables.IsGunsBoosterActive)
            FireBtn.gameObject.SetActive(true);
        if (SingletonForScripts<Refrences>.Instance.shootingController.Gun_Timer > 0)
            GunTimer.SetActive(true);
    }


    /// <summary>
    /// Each car script is optional and toggled only if found; with no carToDrive nothing changes.
    /// </summary>
    private void EnableCarControls(bool value)
    {
        if (carToDrive && carToDrive.GetComponent<UserCarController>())
            carToDrive.GetComponent<UserCarController>().enabled = value;
        if (carToDrive && carToDrive.GetComponent<CarController>())
            carToDrive.GetComponent<CarController>().enabled = value;
        if (carToDrive && carToDrive.GetComponent<CarAudioController>())
            carToDrive.GetComponent<CarAudioController>().enabled = value;
        if (carToDrive && carToDrive.GetComponentInChildren<CarWaterGroundSwitch>())
            carToDrive.GetComponentInChildren<CarWaterGroundSwitch>().enabled = value;
    }

    /// <summary>
    /// Sets the image's alpha to 0 at once, then fades it to 1 over a second; FadeOut then starts
    /// the fade back. Both fades ignore the time scale, but FadeOut's waits do not.
    /// </summary>
    public void FadeInOutEffectForFadingImage()
    {
        FadingImage.SetActive(true);
        FadingImage.GetComponent<Image>().CrossFadeAlpha(0, 0, true);
        FadingImage.GetComponent<Image>().CrossFadeAlpha(1, 1, true);
        StartCoroutine(FadeOut());
    }

    /// <summary>
    /// After one second the fade back to 0 starts, and the object is deactivated 0.1 seconds into
    /// it.
    /// </summary>
    private IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(1);
        FadingImage.GetComponent<Image>().CrossFadeAlpha(0, 1, true);
        yield return new WaitForSeconds(.1f);
        FadingImage.SetActive(false);
    }

    public void QuestPanelTransitionButton()
    {
        questPanelMoveIn = !questPanelMoveIn;
        questPanel.SetActive(questPanelMoveIn);
    }

    public void PropertiesPanelTransitionButton()
    {
        // Reads the panel's real active state, so the toggle stays correct even after Start or
        // other code has hidden the panel.
        propertiesPanelMoveIn = !propertiesPanel.activeSelf;
        propertiesPanel.SetActive(propertiesPanelMoveIn);
    }

    /// <summary>
    /// Texture index used by ApplyGoadTexture, set from outside before that call.
    /// </summary>
    public int tempIndex;

    private void Update()
    {
        if (UserPrefs.isMultiplayerMode)
        {
            if (stats)
                PlayerHealthBar.fillAmount = stats.Health / 100.0f;
            PlayerInRoomText.text = "Players Online : " + MultiplayerSetting.settings.playersInRoom.ToString();
        }
        #region Camera Slow Motion Effect
        if (slowMotionCamEffect)
        {
            // Each frame moves the camera a 2 × deltaTime share of the remaining distance, about
            // 3.3% at 60 fps, so it eases in and slows near the point.
            mainCamera.position = Vector3.Lerp(mainCamera.position, slowMotionEffectPoint.position, Time.deltaTime * 2.0f);
            mainCamera.rotation = Quaternion.Slerp(mainCamera.rotation, slowMotionEffectPoint.rotation, Time.deltaTime * 2.0f);
        }
        #endregion
        // The career branch is empty, so the free and killer branches below run only when the
        // CareerMode flag is off.
        if (SingletonForScripts<Refrences>.Instance.CareerMode)
        {

        }
        #region Free Mode Update
        else if (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType.Equals(Variables.ModeType.FREEMODE))
        {
            if (!giftPresented)
            {
                #region CheckGiftStatus

                // The first check comes 10 s in. When the timer runs out, a ready rewarded ad
                // resets it to 90 s and offers a gift, and otherwise it retries in 20 s. If
                // PresentGift turns the gift down, giftPresented stays false and the 90 s count
                // starts again.
                GiftTimer -= Time.deltaTime;
                if (GiftTimer < 0)
                    if (SingeltonBase<TapdaqManager>.Instance.IsRewardedAdReady())
                    {
                        GiftTimer = 90;
                        PresentGift();
                    }
                    else
                        GiftTimer = 20;
                #endregion
            }
        }
        #endregion
        #region Killer Mode Update
        else if (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType.Equals(Variables.ModeType.KILLERMODE) && Constants.isMegaKillContinue)
        {
            // This runs only while Constants.isMegaKillContinue is set, and the label shows whole
            // seconds (12.6 shows as 13).
            KillerModeTimer -= Time.deltaTime;
            if (!killerModeTimeUp)
                timeToCompleteLevelText.text = " " + Mathf.Round(KillerModeTimer);
            // From 4 seconds left, AnimationPlayCheck is set on every frame until the timer ends.
            if (KillerModeTimer <= 4.0f)
                SingletonForScripts<Refrences>.Instance.AnimationPlayCheck = true;
            // The killerModeTimeUp flag makes the level-complete check fire once, even though the timer
            // keeps falling below zero.
            if (KillerModeTimer <= 0f && !killerModeTimeUp)
            {
                SingletonForScripts<Refrences>.Instance.AnimationPlayCheck = true;
                killerModeTimeUp = true;
                timeToCompleteLevelText.text = " " + 0;
                KillerModeChecker();
            }
        }
        #endregion
        #region car popup check
        // The popup shows when the driven car moves slower than 1 while boosterActive is set and a
        // jeep or tractor flag is set. carToDrive must carry a CarController. The early return is
        // safe because this is the last block in Update.
        if (carToDrive)
        {
            if (carToDrive.GetComponent<CarController>().CurrentSpeed < 1 && boosterActive)
                if (DrivingJeep || DrivingTractor) { carPopup.SetActive(true); return; }
            carPopup.SetActive(false);
        }
        else
        {
            carPopup.SetActive(false);
        }
        #endregion
    }

    #region Weapons

    [HideInInspector] public float timer;
    public GameObject PlayerHealthObj;
    public Image PlayerHealthBar;
    bool CanFireBullet = true;
    float BulletTimer = 1.5f;

    PlayerStats stats;

    /// <summary>
    /// Press and release are passed to the player's ShootingController only while CanFireBullet is
    /// true.
    /// </summary>
    public void OnFireBtnDown()
    {
        if (!CanFireBullet)
            return;
        if (player)
            player.GetComponent<ShootingController>().OnFireButtonDown();

    }

    public void OnFireBtnUp()
    {
        if (!CanFireBullet)
            return;
        // A release is not passed on while the player is on water.
        if (!playerController.isPlayerOnWater())
            if (player)
                player.GetComponent<ShootingController>().OnFireBtnUp();
    }


    IEnumerator BulletTimerCheck()
    {
        while (BulletTimer > 0)
        {
            yield return new WaitForSeconds(1);
            BulletTimer--;
        }
        CanFireBullet = true;
        BulletTimer = 1.5f;
    }

    /// <summary>
    /// Nothing happens on water. Otherwise the grenade tutorial prompt is dismissed until that
    /// tutorial is done, any drawn gun is put away, and the Throw parameter is set.
    /// OnGernadeThrow_BtnUp clears it, so the parameter follows the button hold.
    /// </summary>
    public void OnGernadeThrow_BtnDown()
    {
        if (!playerController.isPlayerOnWater())
        {
            Variables.isGrenadeBtnPressed = true;
            if(!UserPrefs.gernadeTutorial)
                GameObject.FindWithTag("Hud").GetComponent<TutorialManager>().GernadeTutorialCallDisable();
            if (SingletonForScripts<Refrences>.Instance.Player.GetComponent<ShootingController>().is_Gun_Available())
                SingletonForScripts<Refrences>.Instance.Player.GetComponent<ShootingController>().DisableGun();
            SingletonForScripts<Refrences>.Instance.playerAnim.SetBool("Throw", true);
        }
    }

    public void OnGernadeThrow_BtnUp()
    {
        if (!playerController.isPlayerOnWater())
            SingletonForScripts<Refrences>.Instance.playerAnim.SetBool("Throw", false);
    }


    #region ButtonEnableDisable for Hookbtn
    /// <summary>
    /// These are coroutines: calling them without StartCoroutine runs nothing, and the change to
    /// the hook button's interactivity lands after wait seconds of scaled time.
    /// </summary>
    public IEnumerator Enable_Interactivity_HookBtn(float wait)
    {
        yield return new WaitForSeconds(wait);
        HookBtn.GetComponent<Button>().interactable = true;
    }

    public IEnumerator Disable_Interactivity_HookBtn(float wait)
    {
        yield return new WaitForSeconds(wait);
        HookBtn.GetComponent<Button>().interactable = false;
    }
    #endregion
    #endregion

    void KillerModeChecker()
    {
        SingletonForScripts<Refrences>.Instance.LevelCompleteKillerModeCheckUp();
    }

    /// <summary>
    /// In multiplayer no gift is offered. While a booster is active, giftPresented stays false, so
    /// Update keeps counting down for the next try.
    /// </summary>
    private void PresentGift()
    {
        if (UserPrefs.isMultiplayerMode)
            return;
        if (!boosterActive)
        {
            giftPresented = true;
            giftButton.SetActive(true);
            SelectGift();
        }
        else
            giftPresented = false;
    }

    #region Gifts
    /// <summary>
    /// The integer Random.Range(0, 6) gives 0 to 5. Rolls 0 to 2 are the jetpack, missile and
    /// jacket boosters. Rolls 3 to 5 are goat textures 1 to 3, and a texture already unlocked makes
    /// AssignGift roll again. With all three unlocked, rolls repeat until a booster comes up.
    /// </summary>
    private void SelectGift()
    {
        randomNumber = Random.Range(0, 6);
        switch (randomNumber)
        {
            case 0:
                Variables.currentGift = 0;
                break;
            case 1:
                Variables.currentGift = 1;
                break;
            case 2:
                Variables.currentGift = 2;
                break;
            case 3:
                Variables.currentGift = 3;
                AssignGift(1);
                break;
            case 4:
                Variables.currentGift = 4;
                AssignGift(2);
                break;
            case 5:
                Variables.currentGift = 5;
                AssignGift(3);
                break;
            case 6:
                Variables.currentGift = 6;
                AssignGift(4);
                break;
        }
    }

    /// <summary>
    /// Recursion ends once a roll lands on a booster or on a texture that is still locked.
    /// </summary>
    private void AssignGift(int index)
    {
        if (IsGiftAlreadyUnlocked(index))
            SelectGift();
    }

    /// <summary>
    /// Time is frozen while the menu is open, and the shown sprite is giftSprites[currentGift], so
    /// giftSprites needs one entry per gift number.
    /// </summary>
    public void GiftMenu()
    {
        giftMenu.SetActive(true);
        Time.timeScale = 0;
        ImageForGiftsInGiftMenu.sprite = giftSprites[Variables.currentGift];
    }

    private bool IsGiftAlreadyUnlocked(int index)
    {
        if (UserPrefs.playerTextures[index])
            return true;
        return false;
    }

    /// <summary>
    /// Restores time before the rewarded video and sets Variables.isGiftBtnSource, so the reward is
    /// linked to the gift button.
    /// </summary>
    public void WatchGiftAd()
    {
        Time.timeScale = 1;
        giftMenu.SetActive(false);
        MenuManager.Avaliable = true;
        SingeltonBase<GameManager>.Instance.SetVideoAdVariables();
        Variables.isGiftBtnSource = true;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Rewarded Ad:Request");
        SingletonForScripts<AdsManager>.Instance.ShowRewardedVideo();
    }
    /// <summary>
    /// Gifts 0 to 2 start the matching booster at once. Gifts 3 to 6 apply goat texture currentGift
    /// − 2, mark it unlocked, save and refresh the properties panel: gift 5 applies and unlocks
    /// texture 3.
    /// </summary>
    public void ApplyGift()
    {
        giftButton.SetActive(false);
        giftPresented = false;
        switch (Variables.currentGift)
        {
            case 0:
                JetPackButtonPress();
                break;
            case 1:
                MissileButtonPress();
                break;
            case 2:
                SucideJacketButtonPress();
                break;
            case 3:
                GoatTextures(1);
                UserPrefs.playerTextures[1] = true;
                UserPrefs.Save();
                UpdatePropertiesPanel();
                break;
            case 4:
                GoatTextures(2);
                UserPrefs.playerTextures[2] = true;
                UserPrefs.Save();
                UpdatePropertiesPanel();
                break;
            case 5:
                GoatTextures(3);
                UserPrefs.playerTextures[3] = true;
                UserPrefs.Save();
                UpdatePropertiesPanel();
                break;
            case 6:
                GoatTextures(4);
                UserPrefs.playerTextures[4] = true;
                UserPrefs.Save();
                UpdatePropertiesPanel();
                break;
        }
    }

    public void CloseGiftMenu()
    {
        Time.timeScale = 1;
        giftMenu.SetActive(false);
    }
    #endregion Gifts

    public void ApplyGoadTexture() => GoatTextures(tempIndex);

    /// <summary>
    /// Gives both goat renderers GoatMaterial[index], shows only GoatHead child number index and
    /// records it as Variables.GoatMaskNumber. An index outside 0 to 4 still sets the material but
    /// leaves the heads and the mask number alone. GoatHead needs at least five children.
    /// </summary>
    public void GoatTextures(int index)
    {
        playerRenderer.material = GoatMaterial[index];
        jetpackGoatRenderer.material = GoatMaterial[index];
        switch (index)
        {
            case 0:
                GoatHead.GetChild(0).gameObject.SetActive(true);
                GoatHead.GetChild(1).gameObject.SetActive(false);
                GoatHead.GetChild(2).gameObject.SetActive(false);
                GoatHead.GetChild(3).gameObject.SetActive(false);
                GoatHead.GetChild(4).gameObject.SetActive(false);
                Variables.GoatMaskNumber = 0;
                break;
            case 1:
                GoatHead.GetChild(1).gameObject.SetActive(true);
                GoatHead.GetChild(0).gameObject.SetActive(false);
                GoatHead.GetChild(2).gameObject.SetActive(false);
                GoatHead.GetChild(3).gameObject.SetActive(false);
                GoatHead.GetChild(4).gameObject.SetActive(false);
                Variables.GoatMaskNumber = 1;
                break;
            case 2:
                GoatHead.GetChild(2).gameObject.SetActive(true);
                GoatHead.GetChild(0).gameObject.SetActive(false);
                GoatHead.GetChild(1).gameObject.SetActive(false);
                GoatHead.GetChild(3).gameObject.SetActive(false);
                GoatHead.GetChild(4).gameObject.SetActive(false);
                Variables.GoatMaskNumber = 2;
                break;
            case 3:
                GoatHead.GetChild(3).gameObject.SetActive(true);
                GoatHead.GetChild(0).gameObject.SetActive(false);
                GoatHead.GetChild(1).gameObject.SetActive(false);
                GoatHead.GetChild(2).gameObject.SetActive(false);
                GoatHead.GetChild(4).gameObject.SetActive(false);
                Variables.GoatMaskNumber = 3;
                break;
            case 4:
                GoatHead.GetChild(4).gameObject.SetActive(true);
                GoatHead.GetChild(0).gameObject.SetActive(false);
                GoatHead.GetChild(1).gameObject.SetActive(false);
                GoatHead.GetChild(2).gameObject.SetActive(false);
                GoatHead.GetChild(3).gameObject.SetActive(false);
                Variables.GoatMaskNumber = 4;
                break;
        }
    }



    /// <summary>
    /// Unlocked textures get a usable button with its lock image hidden. Locked ones show the lock
    /// image, are disabled and are moved to the last sibling slot, so they sit after the unlocked
    /// ones. Both panel arrays need at least playerTextures.Length entries.
    /// </summary>
    private void UpdatePropertiesPanel()
    {
        for (int i = 0; i < UserPrefs.playerTextures.Length; i++)
        {
            if (UserPrefs.playerTextures[i])
            {
                propertiesPanelGiftImages[i].enabled = false;
                propertiesPanelButtons[i].interactable = true;
                propertiesPanelButtons[i].GetComponent<Image>().enabled = true;
            }
            else
            {
                propertiesPanelGiftImages[i].enabled = true;
                propertiesPanelButtons[i].interactable = false;
                propertiesPanelButtons[i].GetComponent<Image>().enabled = false;
                propertiesPanelButtons[i].transform.SetSiblingIndex(UserPrefs.playerTextures.Length - 1);
            }
        }
    }


    /// <summary>
    /// Joins the player to the first "Ragdoll" collider within 5 units that carries a Rigidbody.
    /// With none in range nothing changes and the buttons stay as they are.
    /// </summary>
    public void AttachObject()
    {
        Rigidbody body = CheckHumanInRange();
        if (body)
        {
            boosterActive = true;
            player.AddComponent<CharacterJoint>();
            CharacterJointSetup(player.GetComponent<CharacterJoint>());
            player.GetComponent<CharacterJoint>().connectedBody = body;
            AttachHumanButton.SetActive(false);
            DeattachHumanButton.SetActive(true);
        }
    }

    /// <summary>
    /// SoftJointLimit is a struct, so each limit is copied, set to 0 and written back. Zero twist
    /// and swing limits hold the body's rotation to the player, and projection pulls it back if the
    /// solver lets it drift.
    /// </summary>
    private void CharacterJointSetup(CharacterJoint joint)
    {
        SoftJointLimit jointLimit = joint.lowTwistLimit;
        jointLimit.limit = 0;
        joint.lowTwistLimit = jointLimit;

        jointLimit = joint.highTwistLimit;
        jointLimit.limit = 0;
        joint.highTwistLimit = jointLimit;

        jointLimit = joint.swing1Limit;
        jointLimit.limit = 0;
        joint.swing1Limit = jointLimit;

        jointLimit = joint.swing2Limit;
        jointLimit.limit = 0;
        joint.swing2Limit = jointLimit;

        joint.enableProjection = true;
    }

    /// <summary>
    /// Returns the first match in OverlapSphere's order, not the nearest one; a tagged collider
    /// with no Rigidbody gives null.
    /// </summary>
    private Rigidbody CheckHumanInRange()
    {
        overlapSphereColliders = Physics.OverlapSphere(player.transform.position, 5.0f);
        foreach (Collider col in overlapSphereColliders)
        {
            if (col.CompareTag("Ragdoll"))
            {
                return col.GetComponent<Rigidbody>();
            }
        }
        return null;
    }

    public void DeattachObjectButtonPress()
    {
        // With a break force of 0 any force breaks the joint, so physics separates the ragdoll on
        // the next step.
        player.GetComponent<CharacterJoint>().breakForce = 0;
        DeattachHumanButton.SetActive(false);
        AttachHumanButton.SetActive(true);
        boosterActive = false;
    }

    //Variables for Life Boostrs
    [HideInInspector] public bool jetPackOver;
    /// <summary>
    /// Set by driving, the jetpack, the missile, the jacket and attaching; read to refuse gifts,
    /// the jetpack and the missile.
    /// </summary>
    [HideInInspector] public bool boosterActive;
    [HideInInspector] public bool DrivingJeep;
    [HideInInspector] public bool DrivingTractor;

    /// <summary>
    /// Refused while another booster is active. The hook is hidden for the 20 second flight, which
    /// JetPackCountdown shows from 20 down to 1. JetPackReleased ends it after 20 s of scaled time
    /// and brings the hook back 2 s later.
    /// </summary>
    public void JetPackButtonPress()
    {
        if (boosterActive)
            return;
        Disable_GrappleFunctionality();
        GoatHead.gameObject.SetActive(false);
        boosterActive = true;
        jetPackPickUpButton.SetActive(false);
        StartCoroutine(JetPackCountdown());
        Invoke("JetPackReleased", 20.0f);
        UserPrefs.LocalPlayer.GetComponent<PlayerWeaponsController>().JetPackButtonPress();
    }

    IEnumerator JetPackCountdown()
    {
        for (int i = 20; i > 0; i--)
        {
            sucideCountDown.text = string.Empty + i;
            yield return new WaitForSeconds(1.0f);
        }
        sucideCountDown.text = string.Empty;
    }

    private void JetPackReleased()
    {
        UserPrefs.LocalPlayer.GetComponent<PlayerWeaponsController>().JetPackReleased();
        
        jetPackOver = true;
        boosterActive = false;
        Invoke("Enable_GrappleFunctionality", 2.0f);
    }
    public void MissileButtonPress()
    {
        // Blocked by an active booster like the jetpack; the flag is set again after the HUD
        // changes below.
        if (boosterActive)
            return;
        player.GetComponent<PlayerWeaponsController>().MissileButtonPressed();
        if(playerController.GetComponent<ShootingController>().Gun_Timer > 0)
        {
            FireBtn.gameObject.SetActive(false);
            OnFireBtnUp();
            SingeltonBase<EventHandler>.Instance.HookBtn.SetActive(true);
            Camera.main.transform.GetChild(0).gameObject.SetActive(true);
        }
        Disable_GrappleFunctionality();
        JumpButton.SetActive(false);
        AttackButton.SetActive(false);
        rocketPickupButton.SetActive(false);
        boosterActive = true;
        StartCoroutine(checkIfAnimationSwitched());
    }


    IEnumerator checkIfAnimationSwitched()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Unlike the jetpack and missile this press is not blocked by boosterActive. It zeroes the gun
    /// time while the guns booster is active and starts the 10 second fuse.
    /// </summary>
    public void SucideJacketButtonPress()
    {
        player.GetComponent<PlayerWeaponsController>().SucideJacketButtonPress();
        boosterActive = true;
        sucidePickupButton.SetActive(false);
        if (Variables.IsGunsBoosterActive)
            SingletonForScripts<Refrences>.Instance.shootingController.Gun_Timer = 0;
        Disable_GrappleFunctionality();
        StartCoroutine(ExpoldeSucideJacket());
    }

    public void On_GunBooster_Capture()
    {
        SingletonForScripts<Refrences>.Instance.Player.GetComponent<ShootingController>().Gun_Timer += Constants.GunBoosterTime;
        GunTimer.SetActive(true);
        // The label shows the new total gun time in whole seconds, e.g. 12.4 shows as "12".
        GunTimer.GetComponentInChildren<Text>().text = Mathf.Round(SingletonForScripts<Refrences>.Instance.Player.GetComponent<ShootingController>().Gun_Timer).ToString();
        SingletonForScripts<Refrences>.Instance.tutorial_Obj.FireTutorialCallEnable();
    }

    public void On_GernadeBooster_Capture()
    {
        SingletonForScripts<Refrences>.Instance.Player.GetComponent<GernadeThrower>().Gernade_Timer += Constants.GrenadeBoosterTime;
        SingletonForScripts<Refrences>.Instance.tutorial_Obj.GernadeTutorialCallEnable();
    }

    #region Hook
    public void onHookBtnClick()
    {
        if (!UserPrefs.GrappleTutorial)
            SingletonForScripts<Refrences>.Instance.tutorial_Obj.Disable_Grapple_Tutorial();
        player.GetComponent<GrapplingHook>().ThrowGrappleHook();
    }

    /// <summary>
    /// Paired with Enable_Hud_OnGrapple: jump, hook and joystick are hidden while grappling and
    /// restored after. The hook comes back only when the guns booster is off.
    /// </summary>
    public void Disable_Hud_OnGrapple()
    {
        JumpButton.SetActive(false);
        HookBtn.SetActive(false);
        SingletonForScripts<Refrences>.Instance.EnableJoystick(false);
    }

    /// <summary>
    /// Camera.main's first child is shown and hidden together with the hook button, so the main
    /// camera must have at least one child.
    /// </summary>
    public void Disable_GrappleFunctionality()
    {
        HookBtn.SetActive(false);
        Camera.main.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void Enable_GrappleFunctionality()
    {
        if (!Variables.IsGunsBoosterActive)
        {
            HookBtn.SetActive(true);
            Camera.main.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void Enable_Hud_OnGrapple()
    {
        JumpButton.SetActive(true);
        if (!Variables.IsGunsBoosterActive)
            HookBtn.SetActive(true);
        SingletonForScripts<Refrences>.Instance.EnableJoystick(true);
    }
    #endregion

    /// <summary>
    /// Counts 10 to 1, one scaled second each. After the wait that follows "3", time runs at 0.7,
    /// so the last two waits take about 2.9 real seconds. Then the player explodes, turns ragdoll
    /// for 2.5 s or plays Death, and a level check runs with the missile reward. Grapple and normal
    /// time return after a further 2 scaled seconds.
    /// </summary>
    private IEnumerator ExpoldeSucideJacket()
    {
        for (int i = 10; i > 0; i--)
        {
            sucideCountDown.text = i.ToString();
            yield return new WaitForSeconds(1.0f);
            if (i == 3)
                Time.timeScale = 0.7f;
        }
        SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource();
        SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.EXPLOSION);
        sucideCountDown.text = string.Empty;
        player.GetComponent<PlayerWeaponsController>().OnSucideJacketExplosion();
        if (PlayerRegdoll.enableRagDoll)
            PlayerRegdoll.Instance.EnableRagDoll(2.5f);
        else
            playerAnimator.SetBool("Death", true);
        boosterActive = false;
        SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp(Constants.Rewards.missile);
        yield return new WaitForSeconds(2.0f);
        Enable_GrappleFunctionality();
        Time.timeScale = 1;
    }

    private void OverLapSphere(string tag)
    {
        Collider[] cols = Physics.OverlapSphere(player.transform.position, 10);
        foreach(Collider col in cols)
        {
            if (col.CompareTag(tag))
            {
                col.gameObject.SetActive(false);
                break;
            }
        }
    }
}

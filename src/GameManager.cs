using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the game state across scenes and plays the sound of each state change. A state whose
/// menu script is in the game opens that menu: the pause menu, the locked-level popup, the fail
/// screen, and in the menu scene the main, level selection and player selection menus.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum SoundState
    {
        NONE,
        BUTTONCLICKSOUND,
        HITSOUND,
        JUMP,
        PUNCH,
        KICK,
        DEATH,
        EXPLOSION,
        GERNADE,
        GRAPPLE_BUILDING,
        GRAPPLE_OTHER,
        JEEP,
        TRACTOR,
        LEVELCOMPLETIONSOUND
    }

    public enum GameState
    {
        MAINMENU,
        LEVELSELECTIONMENU,
        PLAYERSELECTIONMENU,
        VEHICLESELECTIONMENU,
        EPISODEMENU,
        EVOLVEMENU,
        FAMILYMENU,
        STORE,
        LOADING,
        GAMEPLAY,
        PAUSEMENU,
        CAMERAROTATION,
        LEVELCOMPLETE,
        CRASHED,
        TIMEOVER,
        LEVELSKIP
    }

    private GameState currentState = GameState.MAINMENU;
    private GameState previousState = GameState.MAINMENU;

    void Awake()
    {
        // A second manager, brought by a scene, gives way to the one kept from earlier scenes.
        if (FindObjectsOfType<GameManager>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeState(SoundState sound)
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(sound);
    }

    public void ChangeState(GameState state)
    {
        // Asking for the state already current is not a change, so the previous one is kept.
        if (state != currentState)
        {
            previousState = currentState;
            currentState = state;
        }
        OpenMenu(state);
    }

    public void ChangeState(SoundState sound, GameState state)
    {
        ChangeState(sound);
        ChangeState(state);
    }

    public GameState GetCurrentGameState()
    {
        return currentState;
    }

    public GameState GetPreviousGameState()
    {
        return previousState;
    }

    private void OpenMenu(GameState state)
    {
        switch (state)
        {
            case GameState.PAUSEMENU:
                OpenPopup("uGUIMenus/LevelExit", "LevelExit");
                break;
            case GameState.LEVELSKIP:
                OpenPopup("uGUIMenus/LockedLevelSkip", Tags.lockedLevelSkip);
                break;
            case GameState.CRASHED:
            case GameState.TIMEOVER:
                // The fail screen belongs to the gameplay scene, not to a menu returning to this state.
                if (SceneManager.GetActiveScene().name != Constants.SCENE_MENU)
                {
                    OpenPopup("uGUIMenus/LevelFail", Tags.LevelFail);
                }
                break;
            case GameState.MAINMENU:
            case GameState.LEVELSELECTIONMENU:
            case GameState.PLAYERSELECTIONMENU:
                // Only the menu scene has a MenuManager with menus; none is made here.
                MenuManager menuManager = FindObjectOfType<MenuManager>();
                if (menuManager)
                {
                    menuManager.ShowMenu(state);
                }
                break;
        }
    }

    /// <summary>
    /// A popup already open (its tagged object found) is not opened twice.
    /// </summary>
    private void OpenPopup(string path, string tag)
    {
        if (!GameObject.FindWithTag(tag))
        {
            Instantiate(Resources.Load(path));
        }
    }

    /// <summary>
    /// Clears every rewarded-video source flag, so only the one set next is paid.
    /// </summary>
    public void SetVideoAdVariables()
    {
        Variables.isFreeModeBtnSource = false;
        Variables.isKillerModeBtnSource = false;
        Variables.isTextureUnlockBtnSource = false;
        Variables.isGiftBtnSource = false;
        Variables.isPlayerUnlockBtnSource = false;
        Variables.isFreeCoinsBtnSource = false;
        Variables.isLevelUnlockBtnFreeSource = false;
    }

    /// <summary>
    /// Career: the current level's mission type, from its description in
    /// Constants.LEVEL_DESCRIPTION, and the mission count back to 0.
    /// </summary>
    public void setMissionType()
    {
        switch (UserPrefs.currentLevel)
        {
            case Constants.Levels.LEVEL_THREE:
                Variables.currentLevelType = Variables.LevelType.Jetpack;
                break;
            case Constants.Levels.LEVEL_EIGHT:
                Variables.currentLevelType = Variables.LevelType.Catapult;
                break;
            case Constants.Levels.LEVEL_NINE:
                Variables.currentLevelType = Variables.LevelType.TractorDrive;
                break;
            case Constants.Levels.LEVEL_TEN:
                Variables.currentLevelType = Variables.LevelType.SucideJacket;
                break;
            case Constants.Levels.LEVEL_ELEVEN:
                Variables.currentLevelType = Variables.LevelType.Humans;
                break;
            case Constants.Levels.LEVEL_TWELVE:
                Variables.currentLevelType = Variables.LevelType.StaticCarDestroy;
                break;
            case Constants.Levels.LEVEL_THIRTEEN:
                Variables.currentLevelType = Variables.LevelType.EggGun;
                break;
            case Constants.Levels.LEVEL_FIFTEEN:
                Variables.currentLevelType = Variables.LevelType.Rocket;
                break;
            case Constants.Levels.LEVEL_SIXTEEN:
                Variables.currentLevelType = Variables.LevelType.Jeep;
                break;
            case Constants.Levels.LEVEL_EIGHTEEN:
                Variables.currentLevelType = Variables.LevelType.FreezeGun;
                break;
            default:
                Variables.currentLevelType = Variables.LevelType.PropsDestruction;
                break;
        }
        Variables.currentMissionCount = 0;
    }

    public void PurchasePackage(string sku)
    {
        SingeltonBase<StoreManager>.Instance.Purchase(sku);
    }
}

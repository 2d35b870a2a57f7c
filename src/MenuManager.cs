using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Steps through the menu scene's menus in order: main menu, level selection, player selection.
/// Career mode goes through all three; free and killer mode skip level selection. Play on the
/// last menu loads the gameplay scene of the current episode.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
    /// <summary>
    /// False while a popup blocks the menus.
    /// </summary>
    public static bool Avaliable = true;

    private const int MAIN_MENU = 0;
    private const int LEVEL_SELECTION_MENU = 1;
    private const int PLAYER_SELECTION_MENU = 2;

    /// <summary>
    /// In order: main menu (tag MainMenu), level selection (tag LevelSelectionMenu), player
    /// selection (tag PlayerSelectionMenu).
    /// </summary>
    public GameObject[] menus;

    /// <summary>
    /// Optional full-screen image faded by ImageTransition.
    /// </summary>
    public Image transitionImage;

    public bool isVehicleMenuPresent = false;

    private int currentMenu;

    void Start()
    {
        ShowMenu(SingeltonBase<GameManager>.Instance.GetCurrentGameState());
    }

    /// <summary>
    /// Shows the menu of a menu state: player selection, level selection, else the main menu.
    /// </summary>
    public void ShowMenu(GameManager.GameState state)
    {
        if (state == GameManager.GameState.PLAYERSELECTIONMENU)
        {
            ShowMenu(PLAYER_SELECTION_MENU);
        }
        else if (state == GameManager.GameState.LEVELSELECTIONMENU)
        {
            ShowMenu(LEVEL_SELECTION_MENU);
        }
        else
        {
            ShowMenu(MAIN_MENU);
        }
    }

    private void ShowMenu(int index)
    {
        if (menus == null || index >= menus.Length)
        {
            return;
        }

        currentMenu = index;
        for (int i = 0; i < menus.Length; i++)
        {
            if (menus[i])
            {
                menus[i].SetActive(i == index);
            }
        }
    }

    public void SwitchNextMenu()
    {
        int next = currentMenu + 1;
        if (next == LEVEL_SELECTION_MENU && Variables.currentModeType != Variables.ModeType.CAREERMODE)
        {
            next = PLAYER_SELECTION_MENU;
        }

        if (menus == null || next >= menus.Length)
        {
            StartCoroutine(LoadScene(Constants.loadingTime));
        }
        else
        {
            ShowMenu(next);
        }
    }

    public void SwitchPreviousMenu(int count = 1)
    {
        ShowMenu(Mathf.Max(currentMenu - count, MAIN_MENU));
    }

    public void ImageTransition()
    {
        if (transitionImage)
        {
            transitionImage.CrossFadeAlpha(1f, 0f, true);
            transitionImage.CrossFadeAlpha(0f, Constants.TRANSITIONTIME, true);
        }
    }

    /// <summary>
    /// Waits the delay, then loads the gameplay scene of UserPrefs.currentEpisode. The wait runs
    /// on this manager, so the load still happens when the popup that started it has closed.
    /// </summary>
    public IEnumerator LoadScene(float delay)
    {
        StartCoroutine(WaitAndLoad(delay));
        yield break;
    }

    private IEnumerator WaitAndLoad(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(GameplayScene());
    }

    private string GameplayScene()
    {
        switch (UserPrefs.currentEpisode)
        {
            case 2:
                return Constants.SCENE_EPISODE2;
            case 3:
                return Constants.SCENE_EPISODE3;
            default:
                return Constants.SCENE_EPISODE1;
        }
    }
}

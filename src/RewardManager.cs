using UnityEngine;

/// <summary>
/// Pays for skipping a locked level: with enough coins the next level is unlocked and played.
/// </summary>
public class RewardManager : SingletonForScripts<RewardManager>
{
    /// <summary>
    /// Takes Constants.COINS_TO_SKIP_LEVEL coins and goes on to the next level; without enough
    /// coins the out-of-coins popup opens and nothing is taken.
    /// </summary>
    public void CurrencyBasedUnlockLevel()
    {
        if (UserPrefs.totalCoins >= Constants.COINS_TO_SKIP_LEVEL)
        {
            UserPrefs.totalCoins -= Constants.COINS_TO_SKIP_LEVEL;
            UnlockAndPlayNextLevel();
        }
        else if (!GameObject.FindWithTag(Tags.LevelOutOfCoins))
        {
            Instantiate(Resources.Load("uGUIMenus/LevelOutOfCoins"));
        }
    }

    /// <summary>
    /// Unlocks the level after the current one in this episode, saves, closes the locked-level
    /// popup and loads that level.
    /// </summary>
    public void UnlockAndPlayNextLevel()
    {
        int episode = UserPrefs.currentEpisode - 1;
        // The count of unlocked levels: level currentLevel + 1 needs currentLevel + 2.
        if (UserPrefs.unlockLevelsArrays[episode] < UserPrefs.currentLevel + 2)
        {
            UserPrefs.unlockLevelsArrays[episode] = UserPrefs.currentLevel + 2;
        }
        UserPrefs.Save();

        GameObject popup = GameObject.FindWithTag(Tags.lockedLevelSkip);
        if (popup)
        {
            Destroy(popup);
        }
        MenuManager.Avaliable = true;

        UserPrefs.currentLevel += 1;
        SingeltonBase<GameManager>.Instance.setMissionType();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LOADING);
        StartCoroutine(MenuManager.Instance.LoadScene(0f));
    }
}

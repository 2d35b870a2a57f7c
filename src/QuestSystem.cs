using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Free mode's quests, in the order of Constants.questCounter (rows {title, key, count, reward}).
/// Only the current quest counts: a hit with its key adds one, and at its count the quest is done.
/// </summary>
public class QuestSystem : SingletonForScripts<QuestSystem>
{
    /// <summary>
    /// Row of Constants.questCounter being played.
    /// </summary>
    public int currentQuest = 0;

    /// <summary>
    /// Hits counted toward the current quest.
    /// </summary>
    public int progress = 0;

    private const int TITLE = 0;
    private const int KEY = 1;
    private const int COUNT = 2;
    private const int REWARD = 3;

    /// <summary>
    /// Counts a hit of that key for the current quest. Outside free mode, in online play, or for
    /// the key of another quest nothing changes.
    /// </summary>
    public void CheckQuest(string key)
    {
        if (Variables.currentModeType != Variables.ModeType.FREEMODE || UserPrefs.isMultiplayerMode)
        {
            return;
        }

        if (Constants.questCounter[currentQuest, KEY] != key)
        {
            return;
        }

        progress++;
        if (progress >= int.Parse(Constants.questCounter[currentQuest, COUNT]))
        {
            QuestCompleted();
        }
    }

    /// <summary>
    /// Pays the reward in coins, stops the game behind the quest-completed popup (closed by
    /// EventHandler.QuestCompletedOK) and moves to the next quest, after the last back to the first.
    /// </summary>
    private void QuestCompleted()
    {
        string title = Constants.questCounter[currentQuest, TITLE];
        int reward = int.Parse(Constants.questCounter[currentQuest, REWARD]);

        UserPrefs.totalCoins += reward;
        UserPrefs.Save();

        GameObject popup = SingeltonBase<EventHandler>.Instance.questCompletedPopup;
        popup.SetActive(true);
        Text popupText = popup.GetComponentInChildren<Text>();
        if (popupText)
        {
            popupText.text = title + " +" + reward;
        }

        Time.timeScale = 0;
        if (SingletonForScripts<Refrences>.Instance.playerBody)
        {
            SingletonForScripts<Refrences>.Instance.playerBody.isControl = false;
        }

        currentQuest = (currentQuest + 1) % Constants.questCounter.GetLength(0);
        progress = 0;
    }
}

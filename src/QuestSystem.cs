using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Free mode's quests, the rows of Constants.questCounter ({title, key, count, reward}). Every
/// unfinished quest counts the hits of its own key, and at its count the quest is done, once.
/// </summary>
public class QuestSystem : SingletonForScripts<QuestSystem>
{
    /// <summary>
    /// Hits counted toward each quest, by row of Constants.questCounter.
    /// </summary>
    public int[] progress = new int[Constants.questCounter.GetLength(0)];

    private const int TITLE = 0;
    private const int KEY = 1;
    private const int COUNT = 2;
    private const int REWARD = 3;

    /// <summary>
    /// Counts a hit of that key for each unfinished quest of that key. Outside free mode or in
    /// online play nothing changes.
    /// </summary>
    public void CheckQuest(string key)
    {
        if (Variables.currentModeType != Variables.ModeType.FREEMODE || UserPrefs.isMultiplayerMode)
        {
            return;
        }

        for (int quest = 0; quest < progress.Length; quest++)
        {
            int count = int.Parse(Constants.questCounter[quest, COUNT]);
            if (Constants.questCounter[quest, KEY] == key && progress[quest] < count && ++progress[quest] == count)
            {
                QuestCompleted(quest);
            }
        }
    }

    /// <summary>
    /// Pays the reward in coins and stops the game behind the quest-completed popup (closed by
    /// EventHandler.QuestCompletedOK).
    /// </summary>
    private void QuestCompleted(int quest)
    {
        string title = Constants.questCounter[quest, TITLE];
        int reward = int.Parse(Constants.questCounter[quest, REWARD]);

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
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the level selection menu (tag LevelSelectionMenu). A level button chooses an unlocked level:
/// it becomes the current level, glowImage marks it and the objective popup opens.
/// </summary>
public class LevelSelectionMenuListener : MonoBehaviour
{
    public Image glowImage;

    public void onLevelBtnClick(int level)
    {
        if (level < UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
        {
            UserPrefs.currentLevel = level;
            glowImage.enabled = true;
            Instantiate(Resources.Load("uGUIMenus/LevelObjective"));
        }
    }
}

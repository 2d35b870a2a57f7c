using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the level selection menu (tag LevelSelectionMenu). glowImage marks the chosen level.
/// </summary>
public class LevelSelectionMenuListener : MonoBehaviour
{
    public Image glowImage;
}

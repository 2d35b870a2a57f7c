using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A menu's texts and images, faded together when the menu is left.
/// </summary>
public class MainMenuListener : MonoBehaviour
{
    public Text[] Text;
    public Image[] Images;
}

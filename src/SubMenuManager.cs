using UnityEngine;

/// <summary>
/// The dimmed background shown behind a popup of the menu scene.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
    public GameObject background;

    public void EnableBackground()
    {
        if (background)
        {
            background.SetActive(true);
        }
    }
}

using UnityEngine;

/// <summary>
/// On the main menu (tag MainMenu): isFree tells which locked mode the video offer is for, free
/// mode when true, killer mode when false.
/// </summary>
public class ModeSelectionListner : MonoBehaviour
{
    public bool isFree;
}

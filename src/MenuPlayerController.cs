using UnityEngine;

/// <summary>
/// The goat shown in the menu scene. Goathead holds its five masks as children 0 to 4.
/// </summary>
public class MenuPlayerController : MonoBehaviour
{
    public Transform Goathead;
}

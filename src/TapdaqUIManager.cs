using UnityEngine;

/// <summary>
/// The ad network's overlay in the menu scene (tag TapdaqUIManager). Overall is its "CPOverall"
/// child, which the settings popup hides while it is open.
/// </summary>
public class TapdaqUIManager : MonoBehaviour
{
    public GameObject Overall;
}

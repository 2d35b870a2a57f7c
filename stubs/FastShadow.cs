// Stands in for the fast blob-shadow component. Shadows are not drawn here; the component is only
// switched on and off.
using UnityEngine;

public class FS_ShadowSimple : MonoBehaviour
{
}

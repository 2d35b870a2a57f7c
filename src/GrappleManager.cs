using UnityEngine;

public class GrappleManager : MonoBehaviour
{
    public Transform RayShootinPoint;

    /// <summary>
    /// The hook is thrown where the main camera looks.
    /// </summary>
    public Vector3 AimDirection()
    {
        return Camera.main.transform.forward;
    }
}

using UnityEngine;

/// <summary>
/// The camera while driving: behind and above the car, looking at it.
/// </summary>
public class VehicleCameraController : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 4f;

    void LateUpdate()
    {
        if (!target)
            return;

        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}

/*
 * Spins the object on its local x axis at rotationSpeed degrees per scaled second.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour
{
    public float rotationSpeed = 360f;

    void Update()
    {
        transform.Rotate(rotationSpeed * Time.deltaTime, 0, 0);
    }
}

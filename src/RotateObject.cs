/*
 * Spins its object by rotationSpeed degrees per second about its local axes, by default 180 about
 * z.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public Vector3 rotationSpeed = new Vector3(0, 0, 180);

    void Update()
    {
        // Multiplying by deltaTime keeps the spin rate the same at any frame rate.
        transform.Rotate(rotationSpeed * Time.deltaTime);
    }
}

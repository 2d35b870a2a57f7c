using UnityEngine;

/// <summary>
/// A car the goat can drive. While it is in use and enabled, the HUD joystick drives it: forward and
/// back on the vertical axis, turning on the horizontal one.
/// </summary>
public class UserCarController : MonoBehaviour
{
    public bool isCarInUse;
    public float speed = 15f;
    public float turnSpeed = 60f;

    /// <summary>
    /// The car's box collider goes off while the goat sits inside. On leaving, PlayerController
    /// turns it back on 0.2 s after the goat's own colliders.
    /// </summary>
    public void ToggleCollider(bool inUse)
    {
        isCarInUse = inUse;
        if (inUse && GetComponent<BoxCollider>())
            GetComponent<BoxCollider>().enabled = false;
    }

    void Update()
    {
        if (!isCarInUse)
            return;

        ETCJoystick joyStick = SingeltonBase<EventHandler>.Instance.joyStick;
        transform.Rotate(0, joyStick.axisX.axisValue * turnSpeed * Time.deltaTime, 0);
        // The velocity is kept on the Rigidbody, so CarController.CurrentSpeed (the stopped-car
        // popup) reads how fast the car goes.
        Vector3 velocity = transform.forward * joyStick.axisY.axisValue * speed;
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().velocity = velocity;
        transform.position += velocity * Time.deltaTime;
    }
}

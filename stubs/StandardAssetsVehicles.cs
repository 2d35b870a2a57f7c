// Stands in for the standard vehicle assets (namespace UnityStandardAssets.Vehicles.Car). Driving
// physics and engine audio are not rebuilt: CarController reports its speed from the attached
// Rigidbody; both components are only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        /// <summary>
        /// The attached Rigidbody's speed, 0 without one.
        /// </summary>
        public float CurrentSpeed
        {
            get
            {
                Rigidbody body = GetComponent<Rigidbody>();
                return body ? body.velocity.magnitude : 0f;
            }
        }
    }

    public class CarAudioController : MonoBehaviour
    {
    }
}

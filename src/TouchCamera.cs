/*
 * An empty component with no fields or messages, so it does nothing.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
}

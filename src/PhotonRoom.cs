/*
 * An empty component that declares no fields, methods or Unity messages.
 */
using UnityEngine;

public class PhotonRoom : MonoBehaviour
{
}

using UnityEngine;
using Photon.Pun;

/// <summary>
/// Switches the player between the animated body and the ragdoll for a while. Instance is the local
/// player's copy.
/// </summary>
public class PlayerRegdoll : MonoBehaviour
{
    public static bool enableRagDoll;
    public static PlayerRegdoll Instance;

    public GameObject ragdoll;
    public bool isRagdoll;

    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
        PhotonView PV = GetComponent<PhotonView>();
        if (!PV || PV.IsMine)
            Instance = this;
    }

    public void EnableRagDoll(float seconds)
    {
        CancelInvoke("RagDollOn");
        CancelInvoke("RagDollOff");
        RagDollOn();
        Invoke("RagDollOff", seconds);
    }

    /// <summary>
    /// Both times count from this call: the ragdoll starts after start seconds and ends after end
    /// seconds.
    /// </summary>
    public void EnableRagDollAfter(float start, float end)
    {
        CancelInvoke("RagDollOn");
        CancelInvoke("RagDollOff");
        Invoke("RagDollOn", start);
        Invoke("RagDollOff", end);
    }

    void RagDollOn()
    {
        SetRagDoll(true);
    }

    void RagDollOff()
    {
        SetRagDoll(false);
    }

    void SetRagDoll(bool value)
    {
        isRagdoll = value;
        if (ragdoll)
            ragdoll.SetActive(value);
        if (animator)
            animator.enabled = !value;
    }
}

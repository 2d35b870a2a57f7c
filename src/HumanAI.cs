using UnityEngine;

/// <summary>
/// A human the grappling hook can grab. NPCGrab pulls the human (the object holding its
/// HealthController) to a point in front of the local player.
/// </summary>
public class HumanAI : MonoBehaviour
{
    public float pullSpeed = 15f;
    public float grabDistance = 1.5f;

    bool isGrabbed;
    Transform human;

    public void NPCGrab()
    {
        HealthController health = GetComponentInParent<HealthController>();
        human = health ? health.transform : transform;
        isGrabbed = true;
    }

    void Update()
    {
        if (!isGrabbed || !UserPrefs.LocalPlayer)
            return;

        Transform player = UserPrefs.LocalPlayer.transform;
        Vector3 target = player.position + player.forward * grabDistance;
        human.position = Vector3.MoveTowards(human.position, target, pullSpeed * Time.deltaTime);

        if (human.position == target)
            isGrabbed = false;
    }
}

using UnityEngine;

/// <summary>
/// What a hit does to the player: an impulse of hitForce along HitDirection, and the ragdoll from
/// ragDollStartTime to ragdollEndTime seconds after the hit.
/// </summary>
public class PlayerHitInfo
{
    public float hitForce;
    public Vector3 HitDirection;
    public float ragDollStartTime;
    public float ragdollEndTime;

    public PlayerHitInfo(string hitName, Transform hitObject, float hitForce, Vector3 HitDirection, float ragDollStartTime, float ragdollEndTime)
    {
        this.hitForce = hitForce;
        this.HitDirection = HitDirection;
        this.ragDollStartTime = ragDollStartTime;
        this.ragdollEndTime = ragdollEndTime;
    }
}

using UnityEngine;

/// <summary>
/// A human's health, on the human's root. Its body colliders are children tagged "HumanAI". At 0
/// the human dies once: it goes limp, its body parts become "Ragdoll" bodies that can be picked up,
/// and the kill is scored.
/// </summary>
public class HealthController : MonoBehaviour
{
    public float health = 100;
    public bool isDead;

    public void DecreaseHealth(float amount)
    {
        if (isDead)
            return;

        health -= amount;
        if (health <= 0)
        {
            health = 0;
            Die();
        }
    }

    void Die()
    {
        isDead = true;

        if (GetComponent<Animator>())
            GetComponent<Animator>().enabled = false;

        foreach (Collider part in GetComponentsInChildren<Collider>())
        {
            if (part.CompareTag("HumanAI"))
            {
                part.gameObject.tag = "Ragdoll";
                if (!part.GetComponent<Rigidbody>())
                    part.gameObject.AddComponent<Rigidbody>();
            }
        }

        SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp(Constants.Rewards.humans);
        SingletonForScripts<QuestSystem>.Instance.CheckQuest("Human");
        SingeltonBase<EventHandler>.Instance.XpBarReward(Constants.Rewards.humans);
        SingletonForScripts<Refrences>.Instance.DestroyObjectTextAndAnimation("Human Down");
    }
}

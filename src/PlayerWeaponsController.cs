using UnityEngine;

/// <summary>
/// The goat's boosters. EventHandler runs their HUD, countdowns and timing and calls in here for
/// what happens to the goat: the jetpack flight, the missile, and the suicide jacket and its
/// explosion.
/// </summary>
public class PlayerWeaponsController : MonoBehaviour
{
    public Transform GoatHead;
    public Transform JetpackGoatHead;
    public SkinnedMeshRenderer GoatRenderer;
    public SkinnedMeshRenderer jetpackGoatRenderer;
    public GameObject jetPackGoat;

    public float jetPackLift = 2f;
    public float missileTime = 5f;
    public float explosionRadius = 7f;

    PlayerController playerController;
    Rigidbody playerRigidbody;

    void Start()
    {
        playerController = GetComponent<PlayerController>();
        playerRigidbody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// The jetpack goat, wearing the same mask, takes the normal goat's place and flies.
    /// </summary>
    public void JetPackButtonPress()
    {
        jetPackGoat.SetActive(true);
        GoatRenderer.enabled = false;
        for (int i = 0; i < JetpackGoatHead.childCount; i++)
            JetpackGoatHead.GetChild(i).gameObject.SetActive(i == Variables.GoatMaskNumber);

        playerController.jetPack = true;
        playerController.jetpackOverForSound = true;
        playerRigidbody.useGravity = false;
        transform.position += Vector3.up * jetPackLift;

        SingletonForScripts<QuestSystem>.Instance.CheckQuest("Jetpack");
        SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp(Constants.Rewards.jetpack);
        SingeltonBase<EventHandler>.Instance.XpBarReward(Constants.Rewards.jetpack);
    }

    /// <summary>
    /// Back to the normal goat and its mask, on the ground again; the run sound may play again.
    /// </summary>
    public void JetPackReleased()
    {
        jetPackGoat.SetActive(false);
        GoatRenderer.enabled = true;
        GoatHead.gameObject.SetActive(true);

        playerController.jetPack = false;
        playerController.jetpackOverForSound = false;
        playerRigidbody.useGravity = true;
    }

    /// <summary>
    /// The missile lasts missileTime seconds; MissileOver then gives back what
    /// EventHandler.MissileButtonPress took from the HUD.
    /// </summary>
    public void MissileButtonPressed()
    {
        playerController.missile = true;

        SingletonForScripts<QuestSystem>.Instance.CheckQuest("Missile");
        SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp(Constants.Rewards.missile);
        SingeltonBase<EventHandler>.Instance.XpBarReward(Constants.Rewards.missile);

        Invoke("MissileOver", missileTime);
    }

    void MissileOver()
    {
        playerController.missile = false;

        EventHandler eventHandler = SingeltonBase<EventHandler>.Instance;
        eventHandler.boosterActive = false;
        eventHandler.JumpButton.SetActive(true);
        eventHandler.AttackButton.SetActive(true);
        eventHandler.Enable_GrappleFunctionality();
        if (GetComponent<ShootingController>().is_Gun_Available())
            GetComponent<ShootingController>().EnableGun();
    }

    public void SucideJacketButtonPress()
    {
        SingeltonBase<EventHandler>.Instance.sucideJacket.SetActive(true);
    }

    /// <summary>
    /// Like a grenade at the goat's feet: humans within explosionRadius take full damage and
    /// everything else there is hit. The goat's own colliders are left out; EventHandler knocks
    /// the goat down itself.
    /// </summary>
    public void OnSucideJacketExplosion()
    {
        SingeltonBase<EventHandler>.Instance.sucideJacket.SetActive(false);
        GameObject effect = Instantiate(SingletonForScripts<Refrences>.Instance.simple_Explosion, transform.position, Quaternion.identity);
        Destroy(effect, 1f);

        PlayerShootingBehaviour shootingBehaviour = GetComponent<PlayerShootingBehaviour>();
        foreach (Collider coll in Physics.OverlapSphere(transform.position, explosionRadius))
        {
            if (coll.transform.IsChildOf(transform))
                continue;

            if (coll.CompareTag("HumanAI"))
                shootingBehaviour.ShootingBehaviour(coll.gameObject, 100);
            else
                shootingBehaviour.HitEffects(coll, coll.transform.position, true);
        }
    }
}

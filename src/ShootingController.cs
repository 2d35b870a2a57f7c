using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The goat's gun. It is available while a mask above 0 is worn or the gun booster runs
/// (Gun_Timer, in seconds). While the fire button is held, a shot every fireInterval seconds
/// raycasts ahead, through triggers: a human takes damage through
/// PlayerShootingBehaviour.ShootingBehaviour, anything else goes to HitEffects.
/// </summary>
public class ShootingController : MonoBehaviour
{
    public float Gun_Timer;
    public GameObject gun;
    public Transform shootPoint;
    public float fireInterval = 0.25f;
    public float range = 30f;
    public float damage = 50f;

    bool isFiring;
    bool isBoosterRunning;
    float fireTimer;
    PlayerShootingBehaviour shootingBehaviour;

    void Start()
    {
        shootingBehaviour = GetComponent<PlayerShootingBehaviour>();
        Variables.IsGunsBoosterActive = false;
        if (is_Gun_Available())
            EnableGun();
        else
            DisableGun();
    }

    void Update()
    {
        GunBoosterCountdown();

        if (isFiring && is_Gun_Available())
        {
            fireTimer -= Time.deltaTime;
            if (fireTimer <= 0)
                Shoot();
        }
    }

    /// <summary>
    /// The booster starts with the first positive Gun_Timer and ends when the timer reaches 0,
    /// counted down here or set to 0 elsewhere. A level starts without it.
    /// </summary>
    void GunBoosterCountdown()
    {
        if (Gun_Timer > 0)
        {
            if (!isBoosterRunning)
            {
                isBoosterRunning = true;
                SingeltonBase<EventHandler>.Instance.Disable_GrappleFunctionality();
                EnableGun();
            }
            Variables.IsGunsBoosterActive = true;
            Gun_Timer = Mathf.Max(Gun_Timer - Time.deltaTime, 0);
            SingeltonBase<EventHandler>.Instance.GunTimer.GetComponentInChildren<Text>().text = Mathf.Round(Gun_Timer).ToString();
        }
        else if (isBoosterRunning)
        {
            isBoosterRunning = false;
            Variables.IsGunsBoosterActive = false;
            SingeltonBase<EventHandler>.Instance.GunTimer.SetActive(false);
            if (Variables.GoatMaskNumber <= 0)
                DisableGun();
            if (!SingeltonBase<EventHandler>.Instance.boosterActive)
                SingeltonBase<EventHandler>.Instance.Enable_GrappleFunctionality();
        }
    }

    public void OnFireButtonDown()
    {
        Variables.isFireBtnPressed = true;
        // Not on water, where EventHandler.OnFireBtnUp ignores the release.
        if (is_Gun_Available() && !GetComponent<PlayerController>().isPlayerOnWater())
        {
            if (!UserPrefs.fireTutorial)
                GameObject.FindWithTag("Hud").GetComponent<TutorialManager>().FireTutorialCallDisable();
            isFiring = true;
            Shoot();
        }
    }

    public void OnFireBtnUp()
    {
        Variables.isFireBtnPressed = false;
        isFiring = false;
    }

    public bool is_Gun_Available()
    {
        return Variables.GoatMaskNumber > 0 || Variables.IsGunsBoosterActive || Gun_Timer > 0;
    }

    public void EnableGun()
    {
        if (gun)
            gun.SetActive(true);
        SingeltonBase<EventHandler>.Instance.FireBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Puts the gun away and stops a shot in progress.
    /// </summary>
    public void DisableGun()
    {
        isFiring = false;
        if (gun)
            gun.SetActive(false);
        SingeltonBase<EventHandler>.Instance.FireBtn.gameObject.SetActive(false);
    }

    void Shoot()
    {
        fireTimer = fireInterval;
        Vector3 origin = shootPoint ? shootPoint.position : transform.position + Vector3.up * 0.5f;
        RaycastHit hit;
        if (!Physics.Raycast(origin, transform.forward, out hit, range, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
            return;

        Transform parent = hit.collider.transform.parent;
        if (hit.collider.CompareTag("HumanAI") || (parent && parent.GetComponent<HealthController>()))
            shootingBehaviour.ShootingBehaviour(hit.collider.gameObject, damage);
        else
            shootingBehaviour.HitEffects(hit.collider, hit.point, false);
    }
}

/*
 * Runs a grenade ability for the object it sits on. While Gernade_Timer is above zero, Update
 * shows the held grenade and the HUD grenade button, which stays hidden while a booster is active,
 * and starts a once-per-second countdown. When the countdown reaches zero, both are hidden.
 * ThrowGernade clones the held grenade, launches the clone with physics impulses, hides the held
 * one and shows it again two seconds later if time remains. Two seconds after a throw the clone
 * explodes, and a fifth of a second later each collider within 7 units is damaged or given hit
 * effects through PlayerShootingBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.XR;

public class GernadeThrower : MonoBehaviour
{
    public float Gernade_Throw_Height = 12f;
    public float Gernade_Throw_Length = 7f;
    public GameObject Gernade;
    public bool isNPC_Death_By_Gernade;
    public bool isGernadeActive;
    Transform GernadeParent;
    EventHandler eventHandler;
    /// <summary>
    /// Remaining grenade time in whole seconds, set from outside and counted down by Timer; a value
    /// of 3 runs out after three one-second steps.
    /// </summary>
    public float Gernade_Timer = 0;
    /// <summary>
    /// Set while a Timer chain is running so that Update starts only one chain; it is cleared once
    /// the timer reaches zero.
    /// </summary>
    bool justOnce = false;
    Collider[] allColliders;
    private ShootingController GunController;
    bool firstTimeGrenadeCapture;

    void Start()
    {
        isNPC_Death_By_Gernade = false;
        // Cached so that ResetPosition can restore this parent later.
        GernadeParent = Gernade.transform.parent;

        if (!eventHandler)
        {
            eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        }
        GunController = this.GetComponent<ShootingController>();
        firstTimeGrenadeCapture = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Gernade_Timer > 0)
        {
            // The first frame of a countdown shows the held grenade; a throw hides it until
            // checkGernadeStatus shows it again.
            if(firstTimeGrenadeCapture)
            {
                firstTimeGrenadeCapture = false;
                Gernade.SetActive(true);
            }


            if (!eventHandler)
            {
                eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
            }

            if (eventHandler)
            {
                if(!SingeltonBase<EventHandler>.Instance.boosterActive)
                {
                    eventHandler.GernadeBtn.gameObject.SetActive(true);
                }
                else
                {
                    eventHandler.GernadeBtn.gameObject.SetActive(false);
                }
                

            }


            if (!justOnce)
            {
                justOnce = true;
                StartCoroutine(Timer(1f));
            }
        }
        else
        {
            // Timer at zero or below: resetting these flags lets the next positive timer show the
            // grenade again and start a fresh countdown.
            firstTimeGrenadeCapture = true;
            Gernade.SetActive(false);
            justOnce = false;
            eventHandler.GernadeBtn.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Each step waits, subtracts one and reschedules itself only while time remains, so 3 becomes
    /// 2, 1 and then 0 over three seconds and the chain stops.
    /// </summary>
    IEnumerator Timer(float wait)
    {
        yield return new WaitForSeconds(wait);
        Gernade_Timer--;
        if (Gernade_Timer > 0)
        {
            StartCoroutine(Timer(1f));
        }
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {

    }


    public void EnableGernade()
    {
        Toggle_GernadeThrowing_Status();
    }

    public void DisableGernade()
    {
        Variables.isGrenadeBtnPressed = false;
        Gernade.SetActive(false);
    }


    /// <summary>
    /// Grenade mode and player control are kept opposite. Entering grenade mode shows the held
    /// grenade and takes control away, and leaving it gives control back. EnableGernade calls this,
    /// so a second call switches the mode off.
    /// </summary>
    public void Toggle_GernadeThrowing_Status()
    {
        if (isGernadeActive)
        {
            isGernadeActive = false;
            this.GetComponent<PlayerController>().isControl = true;
        }
        else
        {
            isGernadeActive = true;
            Gernade.SetActive(true);
            this.GetComponent<PlayerController>().isControl = false;

        }
    }

    public void check_GunAvailability()
    {
        if (this.GetComponent<ShootingController>().is_Gun_Available())
        {
            this.GetComponent<ShootingController>().EnableGun();
        }
    }


    public void ThrowGernade()
    {
        Gernade.SetActive(true);
        // Gernade is activated first so that the clone copied from it starts active;
        // DisableGernade below hides the held grenade again.
        GameObject grenadeClone = Instantiate(Gernade, Gernade.transform.position, Quaternion.identity);
        grenadeClone.transform.localScale = new Vector3(2, 2, 2);
        grenadeClone.SetActive(true);
        grenadeClone.AddComponent<Rigidbody>();
        // The forward impulse uses Gernade_Throw_Height and the upward impulse uses
        // Gernade_Throw_Length, both applied instantly to the newly added Rigidbody.
        grenadeClone.GetComponent<Rigidbody>().AddForce(transform.forward * Gernade_Throw_Height, ForceMode.Impulse);
        grenadeClone.GetComponent<Rigidbody>().AddForce(transform.up * Gernade_Throw_Length, ForceMode.Impulse);
        grenadeClone.transform.Find("Smoke").gameObject.SetActive(true);
        StartCoroutine(Gernade_Reaction(grenadeClone));
        DisableGernade();
        // Shows the held grenade again two seconds later, but only if the timer has not run out by
        // then.
        StartCoroutine(checkGernadeStatus());
    }


    /// <summary>
    /// Puts the held grenade back under the parent cached in Start after two seconds.
    /// </summary>
    IEnumerator ResetPosition()
    {
        yield return new WaitForSeconds(2f);
        Gernade.transform.parent = GernadeParent;
    }

    IEnumerator Gernade_Reaction(GameObject gernade)
    {
        yield return new WaitForSeconds(2f);
        SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds(GameManager.SoundState.GERNADE);
        GameObject effect = Instantiate(SingletonForScripts<Refrences>.Instance.Gernade_Explosion, gernade.transform.position, Quaternion.identity);
        Destroy(effect, 1f);
        // Destroy takes effect at the end of the frame, so the clone's position can still be read
        // on the next line.
        Destroy(gernade);
        StartCoroutine(GernadeBehaviour(gernade.transform.position));
    }
    IEnumerator checkGernadeStatus()
    {
        yield return new WaitForSeconds(2f);
        if (Gernade_Timer > 0)
        {
            Gernade.SetActive(true);
        }

    }


    IEnumerator GernadeBehaviour(Vector3 targetPos)
    {
        yield return new WaitForSeconds(.2f);


        // Each collider in the 7-unit sphere is handled on its own, so an object with several
        // colliders is hit once per collider.
        allColliders = Physics.OverlapSphere(targetPos, 7);
        foreach (Collider coll in allColliders)
        {

            if (coll.CompareTag("HumanAI"))
            {
                Debug.Log(coll.name);
                // This flag is set here and never cleared in this class.
                isNPC_Death_By_Gernade = true;
                if (this.GetComponent<PlayerShootingBehaviour>())
                {
                    
                    GetComponent<PlayerShootingBehaviour>().ShootingBehaviour(coll.gameObject,100);
                }
            }
               
            else if (coll.CompareTag("Pole") || coll.CompareTag("VLC") || coll.CompareTag("FireHydrant") || coll.CompareTag("Props") ||
                    coll.CompareTag("WaterTank") || coll.CompareTag("Fuel_Machine") || coll.CompareTag("Fence") || coll.CompareTag("Container") || coll.CompareTag("BowlingPin") || coll.CompareTag("Dumpster")
                    || coll.CompareTag("Bench") || coll.CompareTag("Trashcan") || coll.CompareTag("Ball") || coll.CompareTag("BrilaroBoard") || coll.CompareTag("Goal") || coll.CompareTag("Car") || coll.CompareTag("MovingCar") || coll.CompareTag("Train")|| coll.CompareTag("Player"))
            {
                // The listed props, vehicles and the player only receive hit effects, passed a
                // zero vector as the hit point.
                if (this.GetComponent<PlayerShootingBehaviour>())
                {
                    GetComponent<PlayerShootingBehaviour>().HitEffects(coll, Vector3.zero, true);
                   
                }
            }

            
        }

    }




}

/*
 * A trigger on a networked player object reacts to what it touches. On the owning client it wrecks
 * cars, knocks the local player back and starts a ragdoll or death animation; train hits follow
 * the same pattern and return the train to its start after a delay. Drive triggers offer the drive
 * button when a car is free and record that car on the PlayerController. Awake caches the root
 * PhotonView, which every trigger callback reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class GoatFaceTrigger : MonoBehaviour
{

   /// <summary>
   /// Set from UserPrefs.LocalPlayer rather than this object's root; every knockback and Death
   /// animation acts on it.
   /// </summary>
   private GameObject player;
   private PlayerController playerController;
   private Rigidbody playerRigidbody;
   private Animator playerAnimator;
   private ShakeCamera shakeCamera;
   private PhotonView PV;

    public MeshRenderer customRend;
    public Vector3 _direction;
    /// <summary>
    /// Impulse size for AddForce; _direction only supplies the heading, e.g. (0,0,2) with 10 gives
    /// (0,0,10).
    /// </summary>
    public int foceMag;
    void  Awake ()
    {
        // Cached in Awake so the trigger callbacks can read ownership from their first call.
        PV = transform.root.GetComponent<PhotonView>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Resets the shared flag each time this component starts.
        Variables.effectAnimationCompleted = false;
        player = UserPrefs.LocalPlayer;
        playerController = transform.root.GetComponent<PlayerController>();
        playerAnimator = player.GetComponent<Animator>();
        playerRigidbody = player.GetComponent<Rigidbody>();
        shakeCamera = Camera.main.GetComponent<ShakeCamera>();                
    }

    public void OnTriggerEnter(Collider collide)
    {
        // Car and train hits are handled only by the client that owns this PhotonView.
        if (PV.IsMine)
        {
            if (collide.gameObject.CompareTag("MovingCar"))
            {
                // A car without CarPhysics gets one added, so both branches run the same
                // DestroyCar.
                if (collide.GetComponent<CarPhysics>())
                {
                    collide.GetComponent<CarPhysics>().DestroyCar(collide, player.transform);     
                }
                else
                {
                    collide.gameObject.AddComponent<CarPhysics>().DestroyCar(collide, player.transform);
                }
                AddForceOnCarTrigger(collide.transform, "MovingCar");
            }

            else if (collide.gameObject.CompareTag("Car"))
            {
                if (collide.GetComponent<CarPhysics>())
                {
                    collide.GetComponent<CarPhysics>().DestroyCar(collide, player.transform);
                }
                else
                {
                    collide.gameObject.AddComponent<CarPhysics>().DestroyCar(collide, player.transform);
                }

                AddForceOnCarTrigger(collide.transform, "StaticCar");
            }
            else if (collide.gameObject.CompareTag("Train"))
            {
                TrainTriggerEnter(collide);
            }
        }

        // The drive trigger is checked on every client, and the trigger's parent must hold the
        // car.
        if (collide.CompareTag("DriveTrigger") && !SingeltonBase<EventHandler>.Instance.boosterActive)
        {
            // The button is offered only to the owner, and only when the car is not in use.
            if (PV.IsMine && !collide.transform.parent.GetComponent<UserCarController>().isCarInUse)
            {
                SingeltonBase<EventHandler>.Instance.carDriveButtonAvaliability(true);
                SingeltonBase<EventHandler>.Instance.carToDrive = collide.transform.parent.gameObject;
            }
            // This is set whether or not the car is in use or owned.
            playerController.carToDrive = collide.transform.parent.gameObject;
        }
    }

    private void AddForceOnCarTrigger(Transform car, string carType)
    {
        if (carType == "MovingCar")
        {
            // With forward (0,0,1) and car up (0,1,0) this gives (0,3,-15). PlayerHitReaction
            // normalizes it, so hitForce 60 alone sets the size.
            Vector3 dir = -player.transform.forward * 15f + car.up * 3f;
            PlayerHitInfo hitInfo = new PlayerHitInfo("MovingCar", car, 60f, dir, 0.1f, 5.5f);
            PlayerHitReaction(player.transform, hitInfo);
        }
        else
        {
            // Points away from the car horizontally. The y value is forced, so an offset of
            // (4,1,0) becomes (4,0.5,0) before being scaled by 40.
            Vector3 dir = player.transform.position - car.position;
            dir.y = 0.5f;
            PlayerHitInfo hitInfo = new PlayerHitInfo("StaticCar", car, 40f, dir, 0.1f, 4f);
            PlayerHitReaction(player.transform, hitInfo);
        }
    }
    /// <summary>
    /// The player parameter hides the field of the same name.
    /// </summary>
    private void PlayerHitReaction(Transform player, PlayerHitInfo hitInfo)
    {
        var animator = player.GetComponent<Animator>();
        var rb = player.GetComponent<Rigidbody>();

        rb.AddForce(hitInfo.HitDirection.normalized * hitInfo.hitForce, ForceMode.Impulse);

        // The static flag chooses a timed ragdoll, using the hit's start and end times, or the
        // Death animator bool.
        if (PlayerRegdoll.enableRagDoll)
        {
            PlayerRegdoll.Instance.EnableRagDollAfter(hitInfo.ragDollStartTime, hitInfo.ragdollEndTime);
        }
        else
        {
            animator.SetBool("Death", true);
        }
    }
    /// <summary>
    /// Untagging stops triggers from treating the car as a MovingCar while it is halted. After 8
    /// seconds the tag, controller and wheels are restored.
    /// </summary>
    IEnumerator CarStopAndStart(GameObject obj)
    {
        obj.tag = "Untagged";
        obj.GetComponent<CarControllerCartoon>().isDead = true;
        obj.GetComponent<CarControllerCartoon>().enabled = false;
        foreach (var item in obj.GetComponentsInChildren<WheelRotate>())
        {
            item.enabled = false;
        }
        yield return new WaitForSeconds(8f);
        obj.tag = "MovingCar";
        obj.GetComponent<CarControllerCartoon>().isDead = false;
        obj.GetComponent<CarControllerCartoon>().enabled = true;
        foreach (var item in obj.GetComponentsInChildren<WheelRotate>())
        {
            item.enabled = true;
        }
    }

    /// <summary>
    /// Lets the impulse be tried from the Inspector's context menu.
    /// </summary>
    [ContextMenu("Apply force")]
    public void AddForce()
    {
        playerRigidbody.AddForce(_direction.normalized * foceMag, ForceMode.Impulse);
    }

    public void TrainTriggerEnter(Collider collide)
    {
        Debug.Log("Inside Train");
        SingletonForScripts<QuestSystem>.Instance.CheckQuest("Train");

        if (PV.IsMine)
        {
            SingeltonBase<EventHandler>.Instance.XpBarReward(Constants.Rewards.train);
        }
        collide.gameObject.GetComponent<TrainController>().enabled = false;
        StartCoroutine(SingletonForScripts<Refrences>.Instance.CancalConstantForce(collide));
        // Knocks the Refrences player back along this trigger's backward and up axes.
        SingletonForScripts<Refrences>.Instance.Player.GetComponent<Rigidbody>().AddForce(-transform.forward *8f,ForceMode.Impulse);
        SingletonForScripts<Refrences>.Instance.Player.GetComponent<Rigidbody>().AddForce(transform.up*5f, ForceMode.Impulse);
        // Untagged so later contacts are not handled as a train until RepositionTrain restores the
        // tag.
        collide.gameObject.tag = "Untagged";
        SingletonForScripts<Refrences>.Instance.DestroyObjectTextAndAnimation("Train Wreck");
        StartCoroutine(SingletonForScripts<Refrences>.Instance.CancalConstantForce(collide));
        StartCoroutine(RepositionTrain(collide));
        SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp(Constants.Rewards.train);

        // Death sound and ragdoll happen only when AnimationPlayCheck is false.
        if (!SingletonForScripts<Refrences>.Instance.AnimationPlayCheck)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DEATH);
            if (PlayerRegdoll.enableRagDoll)
            {
                PlayerRegdoll.Instance.EnableRagDoll(2.5f);
            }
            else
            {
                playerAnimator.SetBool("Death", true);
            }
        }
        SingeltonBase<EventHandler>.Instance.TargetLeftTextVariations();

    }

    void OnTriggerExit(Collider collide)
    {
        if (!PV.IsMine)
            return;

        if (collide.CompareTag("DriveTrigger"))
        {
            Debug.Log(collide.gameObject.name);
            SingeltonBase<EventHandler>.Instance.carDriveButtonAvaliability(false);
        }
    }

    /// <summary>
    /// Resets the index and position before re-enabling the controller, so it resumes from the
    /// start point.
    /// </summary>
    IEnumerator RepositionTrain(Collider collide)
    {
        yield return new WaitForSeconds(30f);
        collide.gameObject.tag = "Train";
        collide.transform.rotation = Quaternion.identity;
        TrainController trainController = collide.gameObject.GetComponent<TrainController>();
        trainController.index = 0;                                                  //start from 0 position
        trainController.gameObject.transform.position = trainController.startPosition;  //set start position to train new position
        trainController.enabled = true;
    }
}

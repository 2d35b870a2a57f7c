/*
 * Runs a player's grapple. A raycast along the aim direction picks a target, and what it hits
 * decides the outcome. Humans and cars inside LayersToGraple get a red rope and a delayed
 * PullHuman or PullCar call. Other objects in the mask start a flight, which LateUpdate carries
 * out by moving the player toward the hit point each frame. ThrowGrappleHook only sets state
 * (HookObject, grappleMovementType, GrapplingPoint), LateUpdate acts on it, and NullifyGrapple
 * clears it, which also ends a flight through EndGrapple once JumpMode is set.
 */
using Photon.Pun;

using System;



using UnityEngine;

using UnityEngine.UI;



public class GrapplingHook : MonoBehaviour

{

    [Header("Assign the Point from where you want to start grapple")]

    public GameObject GrapplingHand;



    /// <summary>
    /// Filled as the out target of the raycast in ThrowGrappleHook, and RotateToGrapplePoint later
    /// reads the normal of that last hit.
    /// </summary>
    public RaycastHit GrapplingRaycaster;



    [HideInInspector]

    public Vector3 GrapplingPoint;



    [HideInInspector]

    public Vector3 GrapplingPointNormal;



    [HideInInspector]

    public GameObject GrapplingObject;



    public LayerMask LayersToGraple;



    public float GrapplingDistance;

    LineRenderer grappleRope;

    Rigidbody rigidBody;



    /// <summary>
    /// Set by ThrowGrappleHook and read every frame in LateUpdate: None ends the grapple after a
    /// short delay, Jump flies the player, and Drag does nothing there.
    /// </summary>
    [HideInInspector]

    public GrappleMovement grappleMovementType = GrappleMovement.None;



    [Header("This is the maximum weight of a rigidbody that can be pulled")]

    public float MaximumWeight;



    /// <summary>
    /// True while a grapple is active. When it is false, LateUpdate calls NullifyGrapple on every
    /// frame, which keeps the rope collapsed.
    /// </summary>
    [HideInInspector]

    public bool HookObject;



    [Header("Offset for position Grapling on Hand")]

    public Vector3 grapplingHandOffset;



    public float ObjectPullForce = 2000.0f;



    public GameObject DestinationRaycaster;

    public LayerMask DestinationLayer;

    public Vector3 StartLerpPosition;



    public GameObject sleropObject;

    GameObject InstanceReference;



    AudioSource audioSource;

    public AudioClip GrappleSound;





    private GrappleManager _grabManager;

    private AnimationController _animController;

    /// <summary>
    /// Set by the Jump case of LateUpdate. EndGrapple and both collision callbacks act only while
    /// it is true.
    /// </summary>
    [HideInInspector]

    public bool JumpMode;



    /// <summary>
    /// Holds the last human or car that was hit. NullifyGrapple doesn't clear it, so LateUpdate's
    /// None case may still see a target from an earlier throw when it chooses its delay.
    /// </summary>
    [Header("Just to Hold Temp Object")]

    GameObject hookedObject;



    PhotonView PV;



    [HideInInspector]

    public bool GrapplingTried;



    [HideInInspector]

    public bool Check;



    public bool AllowDrag;

    [HideInInspector]

    public bool Flying;

    /// <summary>
    /// True for ignoreTime seconds after a building throw, so OnCollisionStay can't end the flight
    /// against a building the player is already touching.
    /// </summary>
    private bool ignoreCollision;

    [Header("For Debugging Only")]

    public Text t; //It is for Debugging



    /// <summary>
    /// Scaled by deltaTime*100 in LateUpdate, so a value of 10 at 60 fps gives a step of about 16.7
    /// units per frame.
    /// </summary>
    public float FlySpeed = 10;



    [Header("Maximum Climb Distance from ground")]

    public float DistanceThreshold = 0.6f;





    [Header("Extra Interpolation of Player To Target While Going Grapple From Climbing")]

    public float ExtraPolationToTarget = 0.2f;



    [Header("This is grapple rope scale effected by player scale so start is 0.03f Better")]

    public float GrappleWidth = 12;



    public Vector2 GrappleAimOffset = Vector2.zero;



    [Header("The Distance point lower to the original point player is approaching")]

    public float GrapplePointOffset = 0.6f;



    public float ignoreTime = 0.2f;



    private void Awake()

    {

        PV = GetComponent<PhotonView>();

    }

    /// <summary>
    /// Caches the sibling components that the other methods use and clears the global grapple flag.
    /// Later calls dereference these components without null checks.
    /// </summary>
    void Start()

    {

        _animController = GetComponent<AnimationController>();

        _grabManager = GetComponent<GrappleManager>();

        grappleRope = GetComponent<LineRenderer>();

        audioSource = GetComponent<AudioSource>();



        rigidBody = GetComponent<Rigidbody>();

        Variables.isGrappleOn = false;

        grappleRope.SetWidth(GrappleWidth, GrappleWidth);

    }



    /// <summary>
    /// Puts both rope ends at the origin, giving a zero-length line. LateUpdate does this every
    /// frame while no grapple is active.
    /// </summary>
    public void ResetGrappleRope()

    {

        grappleRope.SetPositions(new Vector3[2] { Vector3.zero, Vector3.zero });



    }



    public void resetSmoothFollow()

    {

    }



    /// <summary>
    /// Casts from the GrappleManager's shooting point along its aim direction, up to
    /// GrapplingDistance. A miss leaves all state unchanged.
    /// </summary>
    public void ThrowGrappleHook()

    {

        if (Physics.Raycast(_grabManager.RayShootinPoint.position, _grabManager.AimDirection(), out GrapplingRaycaster, GrapplingDistance))

        {



            GrapplingPoint = GrapplingRaycaster.point;

            GrapplingObject = GrapplingRaycaster.transform.gameObject;



            if (GrapplingObject)

            {

                // A hit outside LayersToGraple still marks a grapple with movement None, so
                // LateUpdate ends it after 0.2 s, or after 0.3 s if the last hooked object was a
                // human.
                if (!IsInLayerMask(GrapplingObject.layer, LayersToGraple))

                {

                    HookObject = true;

                    grappleMovementType = GrappleMovement.None;

                }

                else

                {

                    // Humans are checked before the general layer case and return early, so they
                    // never start a flight.
                    if (GrapplingObject.GetComponent<HumanAI>())

                    {



                        hookedObject = GrapplingObject;

                        GetComponent<PlayerController>().resetSmoothfollow();



                        transform.LookAt(hookedObject.transform);

                        HookObject = true;



                        grappleRope.SetPosition(0, GrapplingHand.transform.position);



                        grappleRope.SetPosition(1, GrapplingPoint);



                        grappleRope.SetColors(Color.red, Color.red);



                        hookedObject.GetComponent<Animator>().SetTrigger("GetHit");

                        // PullHuman runs 0.3 s after the GetHit trigger. Because the movement is
                        // None, LateUpdate also schedules NullifyGrapple 0.3 s out, on each frame
                        // until that call runs.
                        Invoke("PullHuman", 0.3f);



                        grappleMovementType = GrappleMovement.None;

                        return;

                    }



                    if (GrapplingObject.CompareTag("Car") || GrapplingObject.CompareTag("MovingCar"))

                    {



                        hookedObject = GrapplingObject;



                        transform.LookAt(hookedObject.transform);

                        GetComponent<PlayerController>().resetSmoothfollow();

                        HookObject = true;



                        grappleRope.SetPosition(0, GrapplingHand.transform.position);



                        grappleRope.SetPosition(1, GrapplingPoint);



                        grappleRope.SetColors(Color.red, Color.red);



                        // Objects tagged Car are pulled after 0.2 s, and those tagged MovingCar
                        // after 0.3 s.
                        if (hookedObject.CompareTag("Car"))

                        {

                            Invoke("PullCar", 0.2f);

                        }

                        else

                        {

                            Invoke("PullCar", 0.3f);

                        }





                        grappleMovementType = GrappleMovement.None;

                        return;

                    }



                    if (IsInLayerMask(GrapplingObject.layer, LayersToGraple))

                    {



                        SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds(GameManager.SoundState.GRAPPLE_BUILDING);



                        ignoreCollision = true;
                        // Cancelling first restarts the window, so a second throw within
                        // ignoreTime gets the full window rather than one cut short by the earlier
                        // timer.
                        CancelInvoke("ResetIgnoreCollision");

                        Invoke("ResetIgnoreCollision", ignoreTime);



                        // The hand end uses grapplingHandOffset here and in LateUpdate's Jump
                        // case, unlike the human and car ropes.
                        grappleRope.SetPosition(0, GrapplingHand.transform.position + grapplingHandOffset);



                        grappleRope.SetPosition(1, GrapplingPoint);



                        grappleRope.SetColors(Color.red, Color.red);



                        Variables.isGrappleOn = true;



                        SingeltonBase<EventHandler>.Instance.Disable_Hud_OnGrapple();



                        StartCoroutine(SingeltonBase<EventHandler>.Instance.Disable_Interactivity_HookBtn(0.0f));



                        transform.LookAt(GrapplingPoint);

                        HookObject = true;



                        _animController.Set_InAirTongue();



                        GetComponent<PlayerController>().resetSmoothfollow();

                        StartCoroutine(GetComponent<PlayerController>().makeCameraChild(0.1f));

                        // Hides the camera's first child for the flight. EndGrapple shows it again
                        // unless the guns booster is active.
                        Camera.main.transform.GetChild(0).gameObject.SetActive(false);



                        // Jump makes LateUpdate start moving the player on the next frame.
                        // StartLerpPosition records where the flight began.
                        grappleMovementType = GrappleMovement.Jump;



                        StartLerpPosition = transform.position;

                    }

                    else

                    {



                        HookObject = true;

                        grappleMovementType = GrappleMovement.None;

                    }

                }



            }

        }

    }



	/// <summary>
	/// Only the client that owns this player, or any player in single-player mode, starts the car's
	/// grapple attack. Unity's object check skips a car that was destroyed during the delay.
	/// </summary>
	private void PullCar()

	{

        if (hookedObject)

        {

            if (PV.IsMine || !UserPrefs.isMultiplayerMode)

            {

                hookedObject.GetComponent<CarPhysics>().DestroyGrappleAttack(transform);

            }

        }

	}



	/// <summary>
	/// Faces along the reversed normal of the last hit, so the player looks straight into the
	/// surface.
	/// </summary>
	public void RotateToGrapplePoint()

    {

        transform.rotation = Quaternion.LookRotation(-GrapplingRaycaster.normal);

    }



    public void ResetGrapplingHook()

    {

    }



    private void ResetIgnoreCollision()

    {

        ignoreCollision = false;

    }



    /// <summary>
    /// Touching a Building during a flight ends it, but only after the ignoreCollision window has
    /// passed. EndGrapple leaves HookObject and the movement type as they are.
    /// </summary>
    private void OnCollisionStay(Collision collision)

    {

        if (collision.gameObject.CompareTag("Building") && JumpMode && !ignoreCollision)

        {

            EndGrapple();

        }

    }

    /// <summary>
    /// Does nothing unless JumpMode is set, which is why NullifyGrapple can call it on every idle
    /// frame. It restores the camera and HUD, clears the global grapple flag, and re-enables the
    /// hook button after 3.5 s.
    /// </summary>
    private void EndGrapple()

    {

        if (JumpMode)

        {

            JumpMode = false;

            if(Camera.main.transform.parent != null)

                SingletonForScripts<Refrences>.Instance.playerBody.resetCamera();

            StartCoroutine(SingeltonBase<EventHandler>.Instance.Enable_Interactivity_HookBtn(3.5f));

            _animController.Enable_Death();



            Variables.isGrappleOn = false;



            SingeltonBase<EventHandler>.Instance.Enable_Hud_OnGrapple();

            if (!Variables.IsGunsBoosterActive)

            {

                Camera.main.transform.GetChild(0).gameObject.SetActive(true);

            }

            GetComponent<PlayerController>().resetCamera();

        }

    }

    /// <summary>
    /// During a flight, this ends the grapple on three kinds of hit: any object outside
    /// LayersToGraple except ground, an in-mask Untagged object with CameraShake, or an in-mask
    /// HumanAI-tagged object. Each plays the hit reaction and restores physics, gravity and time
    /// scale. Other in-mask objects, such as buildings, are left to OnCollisionStay.
    /// </summary>
    private void OnCollisionEnter(Collision collide)

    {

        if (JumpMode)

        {

            var other = collide.gameObject;

            if (!IsInLayerMask(other.layer, LayersToGraple))

            {

                
				if (!other.CompareTag("ground"))
				{

                    _animController.GotHit();

                    GetComponent<PlayerController>().resetCamera();

                    GetComponent<Rigidbody>().isKinematic = false;

                    EnableGravityEffect(true);

                    Time.timeScale = 1;

                    Flying = false;

                    NullifyGrapple();

				}

                // For a ground hit nothing was nullified, so this hands the ending to LateUpdate's
                // None case, which schedules NullifyGrapple.
                grappleMovementType = GrappleMovement.None;

            }

            else if (other.CompareTag("Untagged") && other.GetComponent<CameraShake>()) // for car Body shake

            {



                _animController.GotHit();

                GetComponent<PlayerController>().resetCamera();

                GetComponent<Rigidbody>().isKinematic = false;

                EnableGravityEffect(true);

                Time.timeScale = 1;

                Flying = false;

                NullifyGrapple();

            }

            else if (other.CompareTag("HumanAI"))

            {

                _animController.GotHit();

                GetComponent<PlayerController>().resetCamera();

                GetComponent<Rigidbody>().isKinematic = false;

                EnableGravityEffect(true);

                Time.timeScale = 1;

                Flying = false;

                NullifyGrapple();

            }

        }

    }



    /// <summary>
    /// Runs 0.3 s after a human is hooked. Unity's null check skips an NPC destroyed in between,
    /// but the sound state changes either way.
    /// </summary>
    public void PullHuman()

    {

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.GRAPPLE_OTHER);



        if (hookedObject)

        {

            if (hookedObject.GetComponent<HumanAI>())

            {

                hookedObject.GetComponent<HumanAI>().NPCGrab();

            }

        }



        ResetGrapplingHook();

    }



    #region Helper Functions

    //Layers

    static public bool IsInLayerMask(int layer, LayerMask layermask)

    {

        // Tests the layer's bit by OR-ing it into the mask, which leaves the value unchanged only
        // if the bit is already set. For example, with layer 8 and a mask of 256, 256 | 256 == 256
        // gives true, while with a mask of 0, 0 | 256 = 256 differs from 0 and gives false.
        return layermask == (layermask | (1 << layer));

    }



    #endregion



    #region Debugging



    /// <summary>
    /// Acts only in Drag mode. It adds a velocity change toward the player that grows with distance
    /// and is applied at the hit point. For example, 5 units away with a pull force of 2000 and
    /// deltaTime 0.02, the change is 200 units/s. It then ends the grapple and clears AllowDrag.
    /// </summary>
    public void ApplyForceOnDynamicObject()

    {

        if (grappleMovementType == GrappleMovement.Drag)

        {

            GrapplingObject.GetComponent<Rigidbody>().AddForceAtPosition((transform.position - GrapplingObject.transform.position)

                    * ObjectPullForce * Time.deltaTime, GrapplingPoint, ForceMode.VelocityChange);

            NullifyGrapple();

            AllowDrag = false;

        }

    }



    /// <summary>
    /// Clears the active flag and the target, collapses the rope and ends any flight. LateUpdate,
    /// the collision callbacks and the drag pull all end a grapple through this method.
    /// </summary>
    public void NullifyGrapple()
	{
		HookObject = false;
		GrapplingObject = null;
		ResetGrappleRope();
		EndGrapple();
	}



    public void EnableGravityEffect(bool b)

    {

        rigidBody.useGravity = b;



    }



    public void AllowGravity()

    {

        EnableGravityEffect(true);

    }

    #endregion



    /// <summary>
    /// Acts only while both HookObject and GrapplingObject are set. A set HookObject with a null
    /// object does nothing.
    /// </summary>
    private void LateUpdate()

    {

        //Only continue if the player has Grappled to an object

        if (HookObject)

        {

            if (GrapplingObject)

            {

                grappleRope.SetColors(Color.red, Color.red);



                switch (grappleMovementType)

                {

                    // This case runs every frame until the delayed NullifyGrapple fires, so
                    // another Invoke is queued on each frame in between. The first one to run
                    // clears HookObject, which stops the queueing.
                    case GrappleMovement.None:

                        if (hookedObject)

                        {

                            if (hookedObject.GetComponent<HumanAI>())

                            {

                                Invoke("NullifyGrapple", 0.3f);

                            }

                            else

                            {

                                Invoke("NullifyGrapple", 0.2f);

                            }

                        }

                        else

                        {

                            Invoke("NullifyGrapple", 0.2f);

                        }

						break;



                    case GrappleMovement.Drag:

						break;



                    case GrappleMovement.Jump:

                        Flying = true;

                        JumpMode = true;

                        EnableGravityEffect(false);

                        // MoveTowards clamps at the target, so the player never overshoots
                        // GrapplingPoint even with large steps.
                        transform.position = Vector3.MoveTowards(transform.position, GrapplingPoint, FlySpeed * (Time.deltaTime * 100));

                        // At Point End the Sequence



                        if (Vector3.Distance(GrapplingPoint, transform.position) <= DistanceThreshold)

                        {

                            // Within DistanceThreshold (0.6 by default) the flight ends: physics
                            // and gravity come back and NullifyGrapple clears the grapple.
                            GetComponent<PlayerController>().resetCamera();

                            GetComponent<Rigidbody>().isKinematic = false;



                            EnableGravityEffect(true);



                            Time.timeScale = 1;

                            Flying = false;



                            NullifyGrapple();

                        }



                        // The rope is redrawn after the move so the hand end follows the player.
                        // After NullifyGrapple above, this draws one last rope, which the next
                        // frame's reset collapses.
                        grappleRope.SetPosition(0, GrapplingHand.transform.position + grapplingHandOffset);

                        grappleRope.SetPosition(1, GrapplingPoint);



                        break;

                }

            }



        }

        else

        {

            // With no grapple this runs every frame and keeps the rope collapsed. The EndGrapple
            // call inside it acts only while a flight is still marked.
            NullifyGrapple();

        }

    }



    /// <summary>
    /// Snaps the player onto the hit point directly, with no movement or physics step.
    /// </summary>
    void AssignToPosition()

    {

        transform.position = GrapplingPoint;



    }



    /// <summary>
    /// Uses the same distance test as LateUpdate's DistanceThreshold check.
    /// </summary>
    float DistanceFromPoint()

    {



        return Vector3.Distance(GrapplingPoint, transform.position);



    }

}

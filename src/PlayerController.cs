/*
 * Drives a networked player character each physics step. Only the owning client reads joystick
 * input, moves and turns the rigidbody, and runs the ladder, trampoline, building-jump and slide
 * behaviour; remote copies take position, rotation and health from the Photon stream. Trigger
 * enter and exit callbacks set the mode flags (isOnWater, isClimbing, trampolineMode, slide,
 * buildingJump) that FixedUpdate reads. isControl decides whether joystick input, the scripted
 * slide or nothing moves the player. Animation events and other components call the public jump,
 * attack, effect and control methods, while entering or leaving a car parents the player to
 * carToDrive after a delay and swaps which colliders and rigidbodies are active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;
using Photon.Pun;
using Photon.Realtime;

/// <summary>
/// Implementing IPunObservable lets Photon call OnPhotonSerializeView when this component is in the
/// PhotonView's observed list.
/// </summary>
public class PlayerController : MonoBehaviour, IPunObservable
{
    public GameObject ground;
    public GameObject goatSpine;
    /// <summary>
    /// Ownership check used throughout: it gates input, camera setup, movement and jumping to the
    /// client that owns this player.
    /// </summary>
    PhotonView PV;
    public GameObject carToDrive;

    /// <summary>
    /// Refreshed on every checkToNavigatePlayer call from animator layer 0.
    /// </summary>
    AnimatorStateInfo currentAnimatorState;

    float colliderMovementFactor;
    /// <summary>
    /// Counts down from colliderTimerValue (0.6 s, set in Start). When it runs out, the collider
    /// target centre falls back to colliderMinCenter.
    /// </summary>
    float colliderTimer;
    float colliderTimerValue;
    public Vector3 colliderMinCenter;
    public Vector3 colliderMaxCenter;
    public Vector3 collderTargetCenter;

    /// <summary>
    /// Animator state names. While any of these states plays, checkToNavigatePlayer returns false
    /// and movement is blocked.
    /// </summary>
    string SimpleHit = "SimpleHit";
    string StraightHit = "StraightHit";
    string RollUpHit = "RollUpHit";
    string VehicleHit = "VehicleHit";
    string NewRollup = "NewRollup";
    string Death = "Death";

    [HideInInspector]
    public bool isJumping;
    [HideInInspector]
    public bool isClimbing;
    /// <summary>
    /// Attack only starts while this is false and the player is not on water.
    /// </summary>
    public bool isAttackBusy;

    int carHitCount;
    int randomNumber;
    [HideInInspector]
    public Rigidbody tempRigidbody;
    [HideInInspector]
    public bool buildingJump;
    /// <summary>
    /// One-shot latch. BuildingJump fires Enable_TrampolineDown once per exit through a
    /// BuildingExitTrigger, and OnTriggerExit clears the latch again.
    /// </summary>
    bool justOnceBuildingJump;
    [HideInInspector]
    public bool isOnWater;

    [HideInInspector]
    public bool slide;
    TouchCamera touchCamera;
    ShakeCamera shakeCamera;
    SmoothFollow smoothfollow;

    Transform[] slidePath;
    BoxCollider GroundCollider;
    RaycastHit hit;
    Ray ray;
    /// <summary>
    /// Ground distance from the current trampoline raycast. compareDistance holds the previous
    /// frame's value, so the two together show whether the player is rising.
    /// </summary>
    float distance;
    public float compareDistance;

    public GameObject KickEffect;
    public GameObject Attackeffect1;
    public GameObject Attackeffect2;
    public GameObject WindEffect;

    Vector3 tempVector3;
    public GameObject Goat_Ragdoll;

    public AnimationClip Idle_Simple;
    public AnimationClip Idle_FightPose;
    public ParticleSystem waterEffect;
    public ParticleSystem DustEfect;
    public ParticleSystem JumpEffect;
    public string slidePathParentName;

    public Material Fullblack;
    public float translateSpeed = 10f;
    public bool isGrounded = true;
    Rigidbody playerRigidbody;
    [HideInInspector]
    public CapsuleCollider playerCollider;
    [HideInInspector]
    public float trampolineForceFactor;
    [HideInInspector]
    public bool trampolineMode;
    [HideInInspector]
    public bool isControl = false;
    [HideInInspector]
    public bool playerThrown;

    /// <summary>
    /// Joystick axes in the range -1 to 1. y scales forward and backward speed; x is added directly
    /// as yaw degrees per physics step.
    /// </summary>
    [HideInInspector]
    public float x, y;
    [HideInInspector]
    public bool jetPack;
    [HideInInspector]
    public bool missile;
    [HideInInspector]
    public bool jetpackOverForSound;

    /// <summary>
    /// Starts at 7 and is overwritten with Constants.driveTime each time the player enters a car.
    /// </summary>
    float timer = 7f;

    ShootingController GunController;
    TutorialManager Tutorial;
    public bool canjump;
    AnimationController _animController;
    PlayerWeaponsController weaponController;
    PlayerStats stats;
    public GameObject[] goatMesh;

    #region AWAKE_AND_START
    void Awake()
    {
        // Marks this object as the local player only on the owning client.
        PV = GetComponent<PhotonView>();
        if (PV.IsMine)
            UserPrefs.LocalPlayer = this.gameObject;

        stats = GetComponent<PlayerStats>();

        if (UserPrefs.isMultiplayerMode)
        {
            // In multiplayer the texture index comes from the owner's nickname: "PlayerIndex3"
            // becomes "3" and parses to 3. Any other remaining text makes int.Parse throw a
            // FormatException.
            Variables.selectedTextureIndex = int.Parse(PV.Owner.NickName.Replace("PlayerIndex", string.Empty));
        }

        playerRigidbody = GetComponent<Rigidbody>();
        playerCollider = GetComponent<CapsuleCollider>();
        // Runs on every instance, remote copies included, so each spawn puts the game into the
        // GAMEPLAY state.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);

        GunController = this.GetComponent<ShootingController>();
    }
    void Start()
    {
        if (PV.IsMine)
        {
            // Only the owner's instance takes over the main camera's follow target.
            smoothfollow = Camera.main.GetComponent<SmoothFollow>();
            smoothfollow.target = cameraFollowT.transform;
        }
        weaponController = this.GetComponent<PlayerWeaponsController>();
        _animController = this.GetComponent<AnimationController>();
        // Requires an object tagged "Hud" that has a TutorialManager.
        Tutorial = GameObject.FindWithTag("Hud").GetComponent<TutorialManager>();
        GroundCollider = transform.Find("Ground").GetComponent<BoxCollider>();

        compareDistance = distance = 0;

        Variables.effectAnimationCompleted = false;

        justOnceBuildingJump = false;
        trampolineMode = false;
        buildingJump = false;
        playerThrown = false;
        isClimbing = false;
        isJumping = false;
        isOnWater = false;
        isAttackBusy = false;
        slide = false;
        canjump = true;
        x = y = 0f;

        // Fills the waypoint array that Slide walks through, taken from the object named
        // slidePathParentName.
        slidePath = SingletonForScripts<Refrences>.Instance.GetPoints(GameObject.Find(slidePathParentName).transform, slidePath);

        trampolineForceFactor = 6f;
        colliderMovementFactor = 6f;

        colliderTimerValue = 0.6f;
        colliderTimer = colliderTimerValue;

        touchCamera = Camera.main.GetComponent<TouchCamera>();

        SingeltonBase<SoundManager>.Instance.RunSound();

        // Baseline collider centre, captured before any jump offset is applied. FixedUpdate adds
        // the jump curve to this value each step, so the offset never accumulates.
        offset = GetComponent<CapsuleCollider>().center;
    }

    /// <summary>
    /// Called one second after the NaN recovery in FixedUpdate to hand the body back to physics.
    /// </summary>
    void ResetPlayerOnNAN()
    {
        playerRigidbody.isKinematic = false;
    }

    public GameObject cameraFollowT;

    bool isDead;
    void LeaveRoomOnEnd()
    {
        // Records the failure reason before leaving the room so the room-left handling can read
        // it.
        UserPrefs.roomLeftCondition = UserPrefs.PlayerRoomLeftCondition.LevelFail;
        PhotonNetwork.LeaveRoom(true);
    }

    [PunRPC]
    void instatiateRagDoll(int gunNo, int goatIndex)
    {
        for (int i = 0; i < goatMesh.Length; i++)
        {
            goatMesh[i].SetActive(false);
        }

        InstantiateOnlineModeData.Instance.InstantiateRagDoll(transform.position, transform.rotation, goatIndex, -1);
    }
    #endregion

    #region FIXED_UPDATE
    void FixedUpdate()
    {
        // Remote copies skip all simulation; their transform comes only from
        // OnPhotonSerializeView.
        if (!PV.IsMine)
            return;

        Vector3 position = transform.position;

        // If physics produces a NaN position, the body is frozen, moved to the origin and made
        // non-kinematic again after one second.
        if (float.IsNaN(position.x) ||
           float.IsNaN(position.y) ||
           float.IsNaN(position.z))
        {
            playerRigidbody.isKinematic = true;
            transform.position = Vector3.zero;
            Invoke("ResetPlayerOnNAN", 1f);
            Debug.LogError("Position is Nan");
        }

        if (stats)
        {
            if (stats.isPlayerDead)
            {
                // The isDead latch makes this run once per death. It schedules leaving the room
                // after 3.5 s, enables the ragdoll and hides the HUD canvas by setting its alpha
                // to 0.
                if (UserPrefs.isMultiplayerMode && !isDead)
                {
                    isDead = true;
                    Invoke("LeaveRoomOnEnd", 3.5f);
                    GetComponent<PlayerRegdoll>().EnableRagDoll(5f);
                    FindObjectOfType<EventHandler>().GetComponent<CanvasGroup>().alpha = 0f;
                }
            }
        }

        ///DISABLE PLAYER CONTROL FOR LEVEL COMPLETE
        if (SingletonForScripts<Refrences>.Instance.LevelComplete)
        {
            // Zeroing the axes brings the animator back to idle while input is ignored.
            x = y = 0;
            _animController.SetMovement(x, y);
        }

        ///DISABLE PLAYER CONTROL WHILE SLIDING
        else if (isControl)
        {
            PlayerInput();

            // Input is still read during hit or death animations, but movement and rotation are
            // skipped. Rotation and the jump step are also skipped while climbing.
            if (checkToNavigatePlayer())
            {
                NavigatePlayer();

                if (!isClimbing)
                {
                    RotatePlayer();
                    PlayerJump();
                }
            }
            else
            {
                DustEfect.Stop();
                SingeltonBase<SoundManager>.Instance.stopRunSound();
            }

            TrampolineCheckup();
            BuildingJump();
        }
        else if (slide)
            Slide();

        // Runs in every branch, so the water blend stays current even while sliding or after the
        // level is complete.
        GroundWaterTransition();

        // The jump button is hidden during a building jump or an active booster. Otherwise it is
        // shown unless a grapple is active, in which case it is left unchanged.
        if (buildingJump || SingeltonBase<EventHandler>.Instance.boosterActive)
            SingeltonBase<EventHandler>.Instance.JumpButton.SetActive(false);
        else
        {
            if (!Variables.isGrappleOn)
                SingeltonBase<EventHandler>.Instance.JumpButton.SetActive(true);
        }


        // Lifts the capsule by the animator's jump curve. For example, an offset of (0,0.5,0) and
        // a curve value of 0.3 give (0,0.8,0). Because this runs every physics step, it replaces
        // the centres written by the jump state enter and exit methods.
        GetComponent<CapsuleCollider>().center = new Vector3(0, _animController.GetJumpCurve(), 0) + offset;
    }
    Vector3 offset;
    #endregion

    public void EnableDrunkMode()
    {
        GetComponent<Animator>().Play("DrinkWater");
        // Cancelling first means repeated drinks restart the 30-second window instead of stacking
        // resets.
        CancelInvoke("ResetDrunkMode");

        Invoke("ResetDrunkMode", 30);
    }

    void ResetDrunkMode()
    {
        GetComponent<Animator>().SetFloat("Drunked", 0);
    }
    public void resetSmoothfollow()
    {
        if (!PV.IsMine) return;

        smoothfollow.distance = 8.38f;
        smoothfollow.height = 1.92f;
        smoothfollow.RotationY = 0;
    }

    public void SetIsJump(bool value) { isJumping = value; }

    /// <summary>
    /// Feeds the axes to the animator, then fetches TouchCamera again if the reference has become
    /// null.
    /// </summary>
    void PlayerInput()
    {
        MobileDeviceInput();

        _animController.SetMovement(x, y);

        if (!touchCamera)
            touchCamera = Camera.main.GetComponent<TouchCamera>();
    }

    void PCInput()
    {
        // Keyboard axes take priority. The joystick is read for an axis only when its keyboard
        // value is exactly zero. Right Shift attacks and Space jumps.
        x = Input.GetAxis("Horizontal");
        y = Input.GetAxis("Vertical");

        if (x == 0f)
            x = SingeltonBase<EventHandler>.Instance.joyStick.axisX.axisValue;

        if (y == 0f)
        {
            y = Mathf.Clamp(SingeltonBase<EventHandler>.Instance.joyStick.axisY.axisValue * 1.1f, -1f, 1f);
        }

        if (Input.GetKeyDown(KeyCode.RightShift))
        {
            AttackFunction();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            JumpFunction();
        }
    }

    void MobileDeviceInput()
    {
        x = SingeltonBase<EventHandler>.Instance.joyStick.axisX.axisValue;



        // The 1.1 gain lets a stick pushed about 91% of the way reach full speed. For example, 0.5
        // becomes 0.55, and 0.95 is clamped to 1.
        y = Mathf.Clamp(SingeltonBase<EventHandler>.Instance.joyStick.axisY.axisValue * 1.1f, -1f, 1f);

    }

    public void PunchSound()
    {
        SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds(GameManager.SoundState.PUNCH);
    }

    public void KickSound()
    {
        SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds(GameManager.SoundState.KICK);
    }

    public bool isPlayerOnWater()
    {
        if (isOnWater)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #region CHARACTER_MOVEMENT

    void NavigatePlayer()
    {
        RunSoundSystem();
        // The thresholds are asymmetric: forward needs y above 0.1, backward needs y below -0.7,
        // and values in between only stop the dust.
        if (y > 0.1f)
        {
            if (UserPrefs.joysticktutorial == false)
            {
                Tutorial.JoystickTutorialCallDisable();
            }

            if (isClimbing)
            {
                // On a ladder the stick only chooses a direction; the speed is fixed at ±0.3, so
                // climbing moves 3 units/s at translateSpeed 10.
                y = 0.3f;
                UpwardMovement();
            }
            else
            {
                isClimbing = false;
                Constants.isMegaKillContinue = true;
                DustEfect.Play();
                ForwardMovement();
            }
        }
        else if (y < -0.7f)
        {
            if (isClimbing)
            {
                y = -0.3f;
                DownwardMovement();
            }
            else
            {
                isClimbing = false;
                Constants.isMegaKillContinue = true;
                DustEfect.Play();
                BackwardMovement();
            }
        }
        else
        {
            DustEfect.Stop();
        }

        if (SingeltonBase<EventHandler>.Instance.boosterActive)
        {
            DustEfect.Stop();
        }
    }

    public bool checkToNavigatePlayer()
    {
        // Also called from RunSoundSystem, so the animator state is read twice per movement step.
        currentAnimatorState = _animController.animator.GetCurrentAnimatorStateInfo(0);

        if (currentAnimatorState.IsName(SimpleHit) || currentAnimatorState.IsName(StraightHit)
                || currentAnimatorState.IsName(RollUpHit) || currentAnimatorState.IsName(VehicleHit)
                || currentAnimatorState.IsName(NewRollup) || currentAnimatorState.IsName(Death))
        {
            DustEfect.Stop();
            return false;
        }
        else
        {
            return true;
        }
    }

    void ForwardMovement()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With y=1, translateSpeed=10 and a
        // 0.02 s step, the player moves 0.2 units per step.
        playerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * y * translateSpeed);

    }

    void UpwardMovement()
    {
        playerRigidbody.MovePosition(transform.position + transform.up * Time.deltaTime * y * translateSpeed);
    }

    void BackwardMovement()
    {
        // Backward speed uses a fixed 3 instead of translateSpeed, and y is negative here, so y=-1
        // moves 3 units/s backward.
        playerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * y * 3);
    }

    void DownwardMovement()
    {
        playerRigidbody.MovePosition(transform.position + transform.up * Time.deltaTime * y * translateSpeed);
    }

    void RotatePlayer()
    {
        // Free-look input is divided by a twelfth of the camera's horizontal offset value; an
        // offset of 24 halves it. x is added as degrees per step, so full stick at 50 steps/s
        // turns 50°/s.
        float freeLookYaw = ETCInput.GetAxis("HorizontalFreeLook") / (smoothfollow.Touch_Horizontal_OffsetValue / 12);
        playerRigidbody.rotation *= Quaternion.Euler(0, x + freeLookYaw, 0);

    }

    void RunSoundSystem()
    {
        // The run loop plays only while pushing forward past 0.2 and while movement, jumping and
        // control are all available.
        if (y > 0.2f && checkToNavigatePlayer() == true && jetpackOverForSound == false && canjump == true && isControl == true)
        {
            SingeltonBase<SoundManager>.Instance.playRunSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.stopRunSound();
        }
    }

    void PlayerJump()
    {
    }

    #endregion

    #region CAMERA_FOLLOW_CONTROL

    /// <summary>
    /// Coroutine. After the wait, the owner's camera is parented to the player with following
    /// turned off; resetCamera reverses this.
    /// </summary>
    public IEnumerator makeCameraChild(float wait)
    {
        yield return new WaitForSeconds(wait);

        if (PV.IsMine)
        {
            smoothfollow.transform.parent = transform;
            smoothfollow.enabled = false;
        }
    }

    public void resetCamera()
    {
        if (!PV.IsMine) return;
        smoothfollow.transform.parent = null;
        smoothfollow.enabled = true;
    }
    #endregion

    #region USELESS_FUNCTIONS
    void PlayerColliderPositionOnJump()
    {
        // While the timer is positive nothing changes. On expiry the timer restarts and the
        // collider target drops to the minimum centre.
        colliderTimer -= Time.deltaTime;

        if (colliderTimer > 0)
        {
        }
        else
        {
            colliderTimer = colliderTimerValue;
            collderTargetCenter = colliderMinCenter;
        }
    }
    #endregion

    #region TRAMPOLINE_BOOSTER

    void TrampolineCheckup()
    {
        if (trampolineMode == true)
        {
            // Casts straight down from the player's origin and compares the hit distance with the
            // previous frame's distance. Going from 1.2 to 1.5 plays the rise animation; dropping
            // back to 1.4 stops it.
            ray.origin = transform.position;
            ray.direction = -transform.up;

            if (Physics.Raycast(ray, out hit))
            {
                distance = Vector3.Distance(transform.position, hit.point);

                if (distance > compareDistance)
                {
                    _animController.Enable_TrampolineUp();
                }
                else
                {
                    _animController.Disable_TrampolineUp();
                }

                // Updated only when the ray hits something. Start sets it to 0, so the first
                // positive hit counts as rising.
                compareDistance = distance;
            }
        }
    }
    #endregion

    void BuildingJump()
    {
        if (buildingJump == true)
        {
            // The ray starts one unit ahead of the player, so the landing animation starts just
            // before touching a "ground"-tagged surface. This method never clears buildingJump.
            ray.origin = transform.position + transform.forward;
            ray.direction = -transform.up;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.CompareTag("ground") && justOnceBuildingJump == false)
                {
                    _animController.Enable_TrampolineDown();
                    justOnceBuildingJump = true;
                }
            }
        }
    }

    void Slide()
    {
        // A waypoint counts as reached within 2 units. slidePointIndex keeps its value between calls, and
        // passing the last point hands control back and ends the slide.
        if (Vector3.Distance(transform.position, slidePath[slidePointIndex].position) < 2f)
        {
            slidePointIndex++;
            if (slidePointIndex >= slidePath.Length)
            {
                slide = false;
                isControl = true;
                _animController.Disable_RollUp();
                return;
            }
        }

        // Zeroing the quaternion's x and z keeps mostly its yaw part. Quaternion.Lerp normalizes
        // its result, and t = 3 × 0.02 turns 6% of the remaining angle each step at 50 Hz, while
        // the body moves forward at 4 units/s.
        toNextPoint = slidePath[slidePointIndex].position - transform.position;
        LookTowardNextPoint = Quaternion.LookRotation(toNextPoint);
        LookTowardNextPoint.x = 0;
        LookTowardNextPoint.z = 0;
        playerRigidbody.rotation = Quaternion.Lerp(playerRigidbody.rotation, LookTowardNextPoint, 3.0f * Time.fixedDeltaTime);
        playerRigidbody.MovePosition(transform.position + transform.forward * 4f * Time.deltaTime);
    }

    void GroundWaterTransition()
    {
        if (isOnWater == true)
        {
            DustEfect.Stop();
            // The animator's water value is 1 on water and 0 on land; dust is suppressed while
            // wading.
            _animController.SetWater(1f);
        }
        else
        {
            _animController.SetWater(0f);
        }
    }

    #region COMBAT_EFFECTS_AND_ANIMATION_EVENTS    
    public void AttackFunction()
    {
    }

    public void EnableShootingController()
    {
    }

    public void DisableShootingController()
    {
    }

    public void JumpFunction()
    {
        if (!PV.IsMine) return;

        if (UserPrefs.jumptutorial == false)
        {
            Tutorial.JumpTutorialCallDisable();
        }

        // canjump and isGrounded are cleared even when no jump starts. A second press does nothing
        // until PlayJumpEffect sets canjump back to true.
        if (canjump == true)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.JUMP);
            _animController.Jump();
        }
        isGrounded = false;
        canjump = false;
    }

    public void JumpAnimatorBehaviourOnStateEnter()
    {
        // Gravity is off for the whole jump state; it returns on state exit or through GravityOn.
        GetComponent<FS_ShadowSimple>().enabled = false;
        isJumping = true;
        playerRigidbody.useGravity = false;
        playerCollider.center = colliderMaxCenter;

        Invoke("SetCollider", 0.2f);

        colliderTimer = colliderTimerValue;
        collderTargetCenter = colliderMaxCenter;
    }

    public void JumpAnimatorBehaviourOnStateExit()
    {
        GetComponent<FS_ShadowSimple>().enabled = true;
        isJumping = false;
        playerRigidbody.useGravity = true;
        // Keeps the centre's x and z and resets only y to 0.5.
        playerCollider.center = new Vector3(playerCollider.center.x, 0.5f, playerCollider.center.z);
    }

    public void SetCollider()
    {
    }

    public void KickEffectOn()
    {
        KickEffect.SetActive(true);
    }

    public void StopKickEffect()
    {
        KickEffect.SetActive(false);
    }

    #endregion

    #region CAR_DRIVING
    public void OnClickEnterCar()
    {
        // In multiplayer the RPC runs the same steps on every client, so all copies of this player
        // get parented to the car.
        if (UserPrefs.isMultiplayerMode)
        {
            PV.RPC("RPC_OnEnterCar", RpcTarget.All);
        }
        else
        {
            GetComponent<FS_ShadowSimple>().enabled = false;
            isControl = false;
            Invoke("OnEnterTheCar", 1f);
        }
    }

    [PunRPC]
    public void RPC_OnEnterCar()
    {
        GetComponent<FS_ShadowSimple>().enabled = false;
        isControl = false;
        Invoke("OnEnterTheCar", 1f);
    }

    void OnEnterTheCar()
    {
        // The player body is made kinematic and its colliders are turned off so it rides the car
        // without colliding with it. The car itself is made dynamic.
        SingletonForScripts<Refrences>.Instance.shootingController.Gun_Timer = 0;

        Variables.isDrivingCar = true;

        GetComponent<FS_ShadowSimple>().enabled = false;

        playerRigidbody.isKinematic = true;
        goatSpine.GetComponent<BoxCollider>().enabled = false;
        GetComponent<CapsuleCollider>().enabled = false;

        timer = Constants.driveTime;

        // Parenting happens before the seat position is set, so the local offsets below are in the
        // car's space.
        transform.SetParent(carToDrive.transform);

        // Any car whose name contains "Jeep" gets the jeep sound and seat; every other car uses
        // the tractor seat.
        if (carToDrive.name.Contains("Jeep"))
        {
            SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds(GameManager.SoundState.JEEP);
            transform.localPosition = new Vector3(-0.08f, 1.249f, -1.91f);
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds(GameManager.SoundState.TRACTOR);
            transform.localPosition = new Vector3(0, 1.76f, -0.113f);
        }


        carToDrive.GetComponent<Rigidbody>().isKinematic = false;
        ground.GetComponent<BoxCollider>().enabled = false;

        carToDrive.GetComponent<UserCarController>().ToggleCollider(true);

        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    public void OnClickExitCar()
    {
        if (UserPrefs.isMultiplayerMode)
        {
            PV.RPC("RPC_OnCarExit", RpcTarget.All);
        }
        else
        {
            // Control is returned immediately, but the player is only taken off the car 0.5 s
            // later.
            isControl = true;
            Invoke("OnExitFromCar", 0.5f);
        }
    }

    [PunRPC]
    public void RPC_OnCarExit()
    {
        isControl = true;
        Invoke("OnExitFromCar", 0.5f);
    }

    void OnExitFromCar()
    {
        transform.parent = null;
        // The -5 step is along world z, not relative to the car's facing. Setting localRotation
        // after unparenting sets the world rotation.
        transform.position += new Vector3(0, 0f, -5f);
        transform.localRotation = Quaternion.Euler(0, 0, 0);

        GetComponent<FS_ShadowSimple>().enabled = true;
        playerRigidbody.isKinematic = false;

        ground.GetComponent<BoxCollider>().enabled = true;
        GetComponent<CapsuleCollider>().enabled = true;
        goatSpine.GetComponent<BoxCollider>().enabled = true;

        carToDrive.GetComponent<Rigidbody>().isKinematic = true;
        // The car's box collider comes back after 0.2 s, giving the player time to move clear
        // first.
        Invoke("EnableCarCollider", 0.2f);

        carToDrive.GetComponent<UserCarController>().ToggleCollider(false);
    }

    void EnableCarCollider()
    {
        // carToDrive is cleared only when the car has a BoxCollider, so another car must be
        // assigned before the next entry.
        if (carToDrive)
        {
            if (carToDrive.GetComponent<BoxCollider>())
            {
                carToDrive.GetComponent<BoxCollider>().enabled = true;
                carToDrive = null;
            }
        }
    }
    #endregion

    #region BOOSTER_COLLIDER_DISABLE

    public bool isGrappleTutorialInProgress()
    {
        // Returns true only on level two while the grapple tutorial has not been completed.
        if (!UserPrefs.currentLevel.Equals(Constants.Levels.LEVEL_TWO))
        {
            return false;
        }

        if (UserPrefs.GrappleTutorial == false)
        {
            return true;
        }

        return false;
    }

    void OnTriggerEnter(Collider collide)
    {
        // One else-if chain, so a collider is handled by the first matching tag only.
        if (collide.CompareTag("water"))
        {
            isOnWater = true;
        }
        else if (collide.CompareTag("Ladder"))
        {
            isClimbing = true;
        }
        else if (collide.CompareTag("LadderTop"))
        {
            isClimbing = false;
        }
        else if (collide.CompareTag("Trampoline"))
        {
            trampolineMode = true;
        }
        else if (collide.CompareTag("TriggerToSlide"))
        {
            // Starts the scripted slide from the first waypoint and takes joystick control away
            // until Slide reaches the end.
            slide = true;
            isControl = false;
            slidePointIndex = 0;
            _animController.Enable_RollUp();
        }
        else if (collide.CompareTag("JetpackBooster"))
        {
            SingeltonBase<EventHandler>.Instance.jetPackPickUpButton.SetActive(true);
        }
        else if (collide.CompareTag("RocketBooster"))
        {
            SingeltonBase<EventHandler>.Instance.rocketPickupButton.SetActive(true);
        }
        else if (collide.CompareTag("SucideBooster"))
        {
            SingeltonBase<EventHandler>.Instance.sucidePickupButton.SetActive(true);
        }
        else if (collide.CompareTag("GunBooster"))
        {
            SingeltonBase<EventHandler>.Instance.On_GunBooster_Capture();
            // Gun and grenade boosters are collected on contact and deactivated so they cannot be
            // collected again. The other boosters only show a pickup button while the player is
            // inside them.
            collide.gameObject.SetActive(false);
        }
        else if (collide.CompareTag("GernadeBooster"))
        {
            SingeltonBase<EventHandler>.Instance.On_GernadeBooster_Capture();
            collide.gameObject.SetActive(false);
        }
    }

    void OnTriggerExit(Collider collide)
    {
        // Checked separately from the chain below; leaving a building arms the building jump and
        // resets its one-shot latch.
        if (collide.CompareTag("BuildingExitTrigger"))
        {
            buildingJump = true;
            justOnceBuildingJump = false;
        }

        if (collide.CompareTag("JetpackBooster"))
        {
            SingeltonBase<EventHandler>.Instance.jetPackPickUpButton.SetActive(false);
        }
        else if (collide.CompareTag("RocketBooster"))
        {
            SingeltonBase<EventHandler>.Instance.rocketPickupButton.SetActive(false);
        }
        else if (collide.CompareTag("SucideBooster"))
        {
            SingeltonBase<EventHandler>.Instance.sucidePickupButton.SetActive(false);
        }
        else if (collide.CompareTag("water"))
        {
            isOnWater = false;
        }
        else if (collide.CompareTag("Ladder"))
        {
            // Climbing ends either on leaving the ladder or on entering a LadderTop trigger.
            isClimbing = false;
        }
        else if (collide.CompareTag("Trampoline"))
        {
            trampolineMode = false;
        }
    }
    #endregion

    #region STATE
    public void PlayerCollisionAnimation()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DEATH);
        _animController.Enable_Death();
    }
    #endregion

    #region ATTACK_FUNCTIONS

    public void Attack()
    {
        // Attacks are blocked while busy or on water. isControl stays false until something calls
        // EnableControl or ToggleAttack_Status.
        if (isAttackBusy == false && isOnWater == false)
        {
            if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == Constants.Levels.LEVEL_ONE)
            {
                Tutorial.AttackTutorialCallDisable();
            }

            isControl = false;
            _animController.SetRandomAttack(1, 6);
        }
    }

    public void ToggleAttack_Status()
    {
        if (isControl)
        {
            isControl = false;
        }

        else
        {
            isControl = true;
        }
    }
    #endregion

    #region DEATH_STATE_FUNCTIONS
    /// <summary>
    /// After half a second, clears the death and trampoline-up animator states so the player can
    /// run again.
    /// </summary>
    IEnumerator setDelayInDeath()
    {
        yield return new WaitForSeconds(0.5f);
        _animController.Disable_Death();
        _animController.Disable_TrampolineUp();

    }

    public void setDeathToRun_State()
    {
        StartCoroutine(setDelayInDeath());
    }
    #endregion

    #region CONTROL_FUNCTIONS

    public void PlayJumpEffect()
    {
        // Jumping is allowed again from this effect callback, not from landing physics.
        JumpEffect.Play();
        canjump = true;
    }

    public void StopJumpEffect()
    {
        JumpEffect.Stop();
    }

    public void GravityOn()
    {
        playerRigidbody.useGravity = true;
    }

    public void DisableControl()
    {
        isControl = false;
    }

    public void EnableControl()
    {
        // Control returns only after 0.15 s; a DisableControl call made during that delay is
        // overridden when the coroutine finishes.
        StartCoroutine(addDelay_ControlStart(0.15F));
    }

    IEnumerator addDelay_ControlStart(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        isControl = true;
    }

    #endregion

    #region PARTICLE_FUNCTIONS
    public void EnableAttackEffects()
    {
        Attackeffect1.SetActive(true);
        Attackeffect2.SetActive(true);
    }

    public void DisableAttackEffects()
    {
        Attackeffect1.SetActive(false);
        Attackeffect2.SetActive(false);
    }

    public void EnableWindEffect()
    {
        WindEffect.SetActive(true);
    }

    public void DisableWindEffect()
    {
        WindEffect.SetActive(false);
    }

    #endregion

    #region UTILITIES_METHODS

    void SetGunName(string name)
    {
        // Shows the gun name, plays its animation and clears the text 2.5 s later.
        SingeltonBase<EventHandler>.Instance.GunName.text = name;
        SingeltonBase<EventHandler>.Instance.GunName.GetComponent<Animator>().SetTrigger("PlayAnim");

        Invoke("ResetGunName", 2.5f);
    }

    void ResetGunName()
    {
        SingeltonBase<EventHandler>.Instance.GunName.text = string.Empty;
    }
    #endregion

    Vector3 toNextPoint;
    /// <summary>
    /// Waypoint index for Slide, reset to 0 by the TriggerToSlide trigger.
    /// </summary>
    int slidePointIndex;
    Quaternion LookTowardNextPoint;

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Read order must match write order: position, rotation, health. Remote copies snap
        // straight to the received transform, and health is read back as an int.
        if (stream.IsWriting)
        {
            stream.SendNext(this.transform.position);
            stream.SendNext(this.transform.rotation);

            stream.SendNext(stats.Health);
        }
        else
        {
            this.transform.position = (Vector3)stream.ReceiveNext();
            this.transform.rotation = (Quaternion)stream.ReceiveNext();

            stats.Health = (int)stream.ReceiveNext();
        }
    }
}

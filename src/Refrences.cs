/*
 * Central per-scene hub that holds inspector references to prefabs and HUD pieces, caches the
 * local player's components, and runs level-progress and level-complete logic. Awake picks
 * CareerMode from the current mode type, Start caches player, camera and HUD components and sets
 * up the points bar, and Update eases the bar toward the latest target fraction. Hits reported to
 * LevelCompleteCheckUp, or a call to LevelCompleteKillerModeCheckUp, start a timed chain: the
 * LevelCompleted coroutine, then Invoke of LevelCompleteScenrio, then Invoke of LevelCompleteMenu,
 * which hands off to GameOverManager. Other coroutines respawn destroyed objects or cars after a
 * delay and wind down spinning physics objects.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Refrences : SingletonForScripts<Refrences>
{
    /// <summary>
    /// Camera follow component cached in Start; the level-complete chain pulls it back to distance
    /// 12 and then disables it.
    /// </summary>
    private UnityStandardAssets.Utility.SmoothFollow smoothFollow;
    private int randomNumber;
    /// <summary>
    /// Target fill fraction for the points bar, set by ShowTargetsCount; Update eases the visible
    /// bar toward it.
    /// </summary>
    private float PointsBarFillAmountvalue;
    /// <summary>
    /// Number of hits needed to finish a career level, read from Constants.targetsPerLevel in Start
    /// and left at zero in other modes.
    /// </summary>
    private int targetCount;

    /// <summary>
    /// True only during the one-second window between LevelCompleteScenrio and LevelCompleteMenu.
    /// </summary>
    public bool LevelCompleteCheck;
    public bool AnimationPlayCheck;
    /// <summary>
    /// Counts calls to DestroyObjectTextAndAnimation; feedback is shown only from the second call
    /// onward.
    /// </summary>
    public int counter;

    public GameObject Gernade_Explosion;

    [HideInInspector]
    public EventHandler eventHandler_Obj;

    public GameObject DrinkButton;
    public GameObject newjoyStick;
    public GUITexture[] JoystickTextures;
    public GameObject bloodEffect;
    public CanvasGroup Canvas;
    public Text targetCountText;
    public Image PlayerBlood;
    public GameObject Dumpster;
    public GameObject SimplePole;
    public GameObject TrafficPole;
    public GameObject Bench;
    public GameObject[] Cars;
    public GameObject WaterTanker;
    public GameObject VLC;
    public GameObject FireHydrant;
    public GameObject Trashcan;
    public GameObject BrilaroBoard;
    public GameObject FuelMachines;
    public GameObject Fence;
    public GameObject FootballPole;
    public GameObject BasketballPole;
    public GameObject RotatingSwing, KidsSwing;
    public GameObject sparksEffect;
    public GameObject simple_Explosion;
    public GameObject pointsBarPrefab;
    public GameObject EggSplat, DungSplat;
    public Image pointsBarForeground;

    [HideInInspector]
    public TutorialManager tutorial_Obj;

    [HideInInspector]
    public Animator playerAnim;

    [HideInInspector]
    public PlayerController playerBody;

    [HideInInspector]
    public ShootingController shootingController;

    [HideInInspector]
    public PlayerShootingBehaviour ShootingReaction;

    [HideInInspector]
    public GameObject Player
    {
        get
        {
            return UserPrefs.LocalPlayer;
        }
    }

    [HideInInspector]
    public bool LevelComplete;

    [HideInInspector]
    public bool CareerMode;

    float timer;
    /// <summary>
    /// Guard that lets the level-complete sequence start once; it is set immediately, whereas the
    /// public LevelComplete is set only after the coroutine's first 0.5 second wait.
    /// </summary>
    private bool levelComplete = false;

    /// <summary>
    /// Runs before Start, so CareerMode is settled by the time Start chooses whether to show the
    /// points bar. Mode types other than the three checked leave CareerMode at its default of
    /// false.
    /// </summary>
    void Awake ()
    {
        if (Variables.currentModeType.Equals(Variables.ModeType.CAREERMODE))
        {
            CareerMode = true;
        }
        else if (Variables.currentModeType.Equals(Variables.ModeType.FREEMODE) ||
                    Variables.currentModeType.Equals(Variables.ModeType.KILLERMODE))
        {
            CareerMode = false;
        }
    }

	// Use this for initialization
	void Start ()
    {
        counter = 0;
        AnimationPlayCheck = false;
        LevelCompleteCheck = false;

        // Player is read from UserPrefs.LocalPlayer, so the local player must exist before this
        // Start runs, or these lookups fail.
        smoothFollow = GameObject.FindWithTag ("MainCamera").GetComponent<UnityStandardAssets.Utility.SmoothFollow>();
        playerBody = Player.GetComponent<PlayerController>();
        playerAnim = Player.GetComponent<Animator>();
        shootingController = Player.GetComponent<ShootingController>();
        ShootingReaction = Player.GetComponent<PlayerShootingBehaviour>();

        eventHandler_Obj = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        tutorial_Obj = GameObject.FindWithTag("Hud").GetComponent<TutorialManager>();

        if (CareerMode)
        {
            // The table's first index is episode minus one because currentEpisode counts from 1,
            // while currentLevel is used as stored.
            targetCount = Constants.targetsPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel];
            // Resets the shared mission counter so hits from a previous level do not carry over.
            Variables.currentMissionCount = 0;
            pointsBarPrefab.SetActive(true);
            pointsBarForeground.fillAmount = 0;
            ShowTargetsCount();
        }
        else
        {
            pointsBarPrefab.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (CareerMode && pointsBarForeground)
        {
            // Exponential easing: with fill 0, target 0.5 and a 0.016 s frame, t is 0.032 and the
            // fill becomes 0.016, closing about 3% of the gap each frame at that rate.
            pointsBarForeground.fillAmount = Mathf.Lerp(pointsBarForeground.fillAmount, PointsBarFillAmountvalue, Time.deltaTime * 2);
        }
    }

    /// <summary>
    /// Shows the andcontrols on and off.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    /// <param name="alpha">Alpha.</param>
    public void ShowAndControls(bool value,float alpha)
    {
        // Fades every HUD text and image to the given alpha over one second, then shows or hides
        // the joystick.
        SingletonForScripts<FadeInOut>.Instance.CrossFade(SingeltonBase<EventHandler>.Instance.GetText(),SingeltonBase<EventHandler>.Instance.GetImages(), alpha, 1.0f);

        EnableJoystick(value);
    }

    public void EnableJoystick (bool value)
    {
        if (newjoyStick)
        {
            newjoyStick.SetActive(value);
        }
    }

    /// <summary>
    /// Gets the points.
    /// </summary>
    /// <returns>The points.</returns>
    /// <param name="Parent">Parent.</param>
    /// <param name="childs">Childs.</param>
    public Transform[] GetPoints(Transform Parent,Transform[] childs)
    {
        // Allocates a new array sized to the parent's direct child count and returns it, so
        // callers must use the return value; grandchildren are not included and order follows
        // sibling order.
        childs = new Transform[Parent.childCount];
        for (int i = 0; i < Parent.childCount; i++)
        {
            childs[i] = Parent.GetChild(i);
        }
        return childs;
    }

    /// <summary>
    /// Gets the points.
    /// </summary>
    /// <returns>The points.</returns>
    /// <param name="Parent">Parent.</param>
    /// <param name="childs">Childs.</param>
    public GameObject[] GetPoints(GameObject Parent, GameObject[] childs)
    {
        childs = new GameObject[Parent.transform.childCount];
        for (int i = 0; i < Parent.transform.childCount; i++)
        {
            childs[i] = Parent.transform.GetChild(i).gameObject;
        }
        return childs;
    }

    /// <summary>
    /// Calculatings the values reward.
    /// </summary>
    /// <param name="textLabel">Text label.</param>
    /// <param name="targetCoins">Target coins.</param>
    /// <param name="time">Time.</param>
    /// <param name="targetDivisorMultipler">Target divisor multipler.</param>
    /// <param name="description">Description.</param>
    public void CalculatingValuesReward(Text textLabel, int targetCoins, float time, int targetDivisorMultipler, string description)
    {
        // Rewrites the label once per step with no delay, so only the last value stays: for
        // targetCoins 95 and a multiplier of 10, integer division gives 9 steps past zero and the
        // label ends at description plus 90. A zero multiplier throws DivideByZeroException.
        for (var i = 0; i <= targetCoins / targetDivisorMultipler; i++)
        {
            textLabel.text = description + i * targetDivisorMultipler;
        }
    }

    /// <summary>
    /// Calculatings the values over seconds.
    /// </summary>
    /// <returns>The values.</returns>
    /// <param name="textLabel">Coin value Text label.</param>
    /// <param name="targetCoins">Target coins.</param>
    /// <param name="time">Time.</param>
    public IEnumerator CalculatingValues(Text textLabel, int targetCoins, float time, int targetDivisorMultipler, string description)
    {
        // Coroutine version that waits before each step: for targetCoins 100 and a multiplier of
        // 10 it shows 0, 10, ... 100 across 11 waits of the given time.
        for (var i = 0; i <= targetCoins / targetDivisorMultipler; i++)
        {
            yield return new WaitForSeconds(time);
            textLabel.text = description + i * targetDivisorMultipler;
        }
    }

    public void ShowTargetsCount()
    {
        // Example: with 7 hits and a target of 5 the bar target becomes 1.4, and the label first
        // reads 7/5 and is then capped to 5/5.
        targetCountText.text = Variables.currentMissionCount + "/" + targetCount;
        PointsBarFillAmountvalue = (float)Variables.currentMissionCount / targetCount;
        if (Variables.currentMissionCount > targetCount)
        {
            targetCountText.text = targetCount + "/" + targetCount; 
        }
    }

    /// <summary>
    /// Levels the complete check up.
    /// </summary>
    /// <param name="hitPoints">Hit points.</param>
    public void LevelCompleteCheckUp(int hitPoints)
    {
        if (CareerMode)
        {
            // Hits accumulate in the shared Variables counter, and the check uses greater-or-equal
            // so overshooting still completes the level.
            Variables.currentMissionCount += hitPoints;
            ShowTargetsCount();
            // The levelComplete flag keeps extra hits after the target from starting the sequence
            // again.
            if (Variables.currentMissionCount >= targetCount && !levelComplete)
            {
                levelComplete = true;
                AnimationPlayCheck = true;

                //Stopping the car
                if (SingeltonBase<EventHandler>.Instance.carToDrive)
                {
                    // A drag of 100 brings the driven car to a halt without disabling its physics.
                    SingeltonBase<EventHandler>.Instance.carToDrive.GetComponent<Rigidbody>().drag = 100;
                }
                //Disabling Car exit button
                SingeltonBase<EventHandler>.Instance.carExitButton.SetActive(false);

                //Disabling Joystick
                GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().interactable = false;

                // Zeroes the player's movement inputs so the character stops before control is
                // removed.
                playerBody.x = 0;
                playerBody.y = 0;

                // The coroutine runs synchronously up to its first wait, so its sound stop and
                // flag updates happen before the car reference is cleared below.
                StartCoroutine(LevelCompleted());

                SingeltonBase<EventHandler>.Instance.carToDrive = null;
                SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource();

            }
        }

    }

    /// <summary>
    /// Levels the complete killer mode check up.
    /// </summary>
    public void LevelCompleteKillerModeCheckUp()
    {
        // Killer-mode variant that runs regardless of CareerMode and, unlike the career path,
        // neither sets AnimationPlayCheck nor makes the HUD canvas non-interactable.
        if (levelComplete)
            return;
        levelComplete = true;
        ShowTargetsCount();

        //Stopping the car
        if (SingeltonBase<EventHandler>.Instance.carToDrive)
        {
            SingeltonBase<EventHandler>.Instance.carToDrive.GetComponent<Rigidbody>().drag = 100;
        }
        //Disabling Car exit button
        SingeltonBase<EventHandler>.Instance.carExitButton.SetActive(false);

        playerBody.x = 0;
        playerBody.y = 0;

        StartCoroutine(LevelCompleted());

        SingeltonBase<EventHandler>.Instance.carToDrive = null;
        SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource();

    }

    /// <summary>
    /// Levels the completed.
    /// </summary>
    IEnumerator LevelCompleted()
    {
        // The sound stop and flags are set both before and after the 0.5 second wait.
        SingeltonBase<SoundManager>.Instance.stopRunSound();
        Variables.isLevelComplete = true;
        MenuManager.Avaliable = false;
        yield return new WaitForSeconds(0.5f);
        LevelComplete = true;
        SingeltonBase<SoundManager>.Instance.stopRunSound();
        Variables.isLevelComplete = true;
        MenuManager.Avaliable = false;
        ShowAndControls(false, 0.0f);
        // Invoke looks methods up by name, so renaming LevelCompleteScenrio or LevelCompleteMenu
        // silently breaks this chain.
        Invoke("LevelCompleteScenrio", 0.5f);
    }

    /// <summary>
    /// Levels the complete scenrio.
    /// </summary>
    private void LevelCompleteScenrio()
    {
        LevelCompleteCheck = true;
        // Pulls the follow camera back for one second before LevelCompleteMenu disables it and
        // opens the result screen.
        smoothFollow.distance = 12;
        Invoke("LevelCompleteMenu", 1.0f);
    }

    /// <summary>
    /// Levels the complete menu.
    /// </summary>
    private void LevelCompleteMenu()
    {
        smoothFollow.enabled = false;
        LevelCompleteCheck = false;
        GameObject.FindWithTag("Manager").GetComponent<GameOverManager>().LevelComplete();
        
    }

    /// <summary>
    /// Repositionings the of objects.
    /// </summary>
    /// <param name="position">Position.</param>
    /// <param name="rotation">Rotation.</param>
    /// <param name="objectToInstantiate">Object to instantiate.</param>
    public IEnumerator RepositioningOfObjects(Vector3 position, Quaternion rotation, GameObject objectToInstantiate, Variables.GameObjectType type)
    {
        // After 31 seconds, clears the grapple-destroy flag on the given object, then places a new
        // copy of it at the saved position and rotation.
        yield return new WaitForSeconds(31.0f);
        if (objectToInstantiate && objectToInstantiate.GetComponent<CarControllerCartoon>())
        {
            objectToInstantiate.GetComponent<CarControllerCartoon>().isDestroyingThroughGrapple = false;
        }
        Instantiate(objectToInstantiate, position, rotation);
    }

    public void DestroyObjectTextAndAnimation(string line)
    {
        counter++;
        // The first call only increments counter; from the second call on, a roll of 0 to 3
        // decides between the text and an alert image.
        if (counter >= 2)
        {
            randomNumber = UnityEngine.Random.Range(0, 4);
            // Nothing is shown while a previous alert image animation is still marked as running.
            if (Variables.effectAnimationCompleted)
            {
                //Show the text only
                //if small object is broken
                if (Variables.isSmallObjectBroken)
                    randomNumber = 0;

                // Range with integer bounds excludes the maximum, so the text is chosen on one
                // roll in four; the other three pick a random alert image.
                if (randomNumber == 0)
                {
                    Debug.Log(line);
                    SingeltonBase<EventHandler>.Instance.destroyObjectText.text = line;
                    SingeltonBase<EventHandler>.Instance.destroyObjectText.GetComponent<Animator>().SetTrigger("PlayAnim");
                    // Clears the text after 2.5 seconds, once the animation has had time to play.
                    Invoke("emptyDestroyObjectText", 2.5f);
                }
                else
                {
                    // Marks the effect as running, which blocks further feedback until
                    // effectAnimationCompleted is set true again.
                    Variables.effectAnimationCompleted = false;
                    randomNumber = UnityEngine.Random.Range(0, SingeltonBase<EventHandler>.Instance.alertImages.Length);
                    SingeltonBase<EventHandler>.Instance.alertImages[randomNumber].SetActive(true);
                    SingeltonBase<EventHandler>.Instance.alertImagesParent.GetComponent<Animator>().SetTrigger("Explode");
                    StartCoroutine(disableAlertImage(randomNumber));
                }
            }
        }

    }

    IEnumerator disableAlertImage(int index)
    {
        // Hides the chosen alert image after 0.917 seconds so the Explode animation can play
        // first.
        yield return new WaitForSeconds(0.917f);
        SingeltonBase<EventHandler>.Instance.alertImages[index].SetActive(false);
    }

    void emptyDestroyObjectText()
    {
        SingeltonBase<EventHandler>.Instance.destroyObjectText.text = string.Empty;
    }
    /// <summary>
    /// Staged wind-down of a spun object: after 0.3 s its constant force is zeroed, 0.5 s later its
    /// own RotateObject is disabled, and 1 s after that every RotateObject on it and its children
    /// is disabled.
    /// </summary>
    public IEnumerator CancalConstantForce(GameObject obj)
    {
        yield return new WaitForSeconds(0.3f);
        obj.GetComponent<ConstantForce>().force = Vector3.zero;
        yield return new WaitForSeconds(0.5f);
        obj.GetComponent<RotateObject>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        foreach (var item in obj.GetComponentsInChildren<RotateObject>())
        {
            item.enabled = false;
        }
    }

    /// <summary>
    /// Same staged wind-down as the GameObject overload, driven through the collider's GameObject.
    /// </summary>
    public IEnumerator CancalConstantForce(Collider collide)
    {
        yield return new WaitForSeconds(0.3f);
        collide.gameObject.GetComponent<ConstantForce>().force = Vector3.zero;
        yield return new WaitForSeconds(0.5f);
        collide.gameObject.GetComponent<RotateObject>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        foreach (var item in collide.gameObject.GetComponentsInChildren<RotateObject>())
        {
            item.enabled = false;
        }
    }

    /// <summary>
    /// Repositionings the moving cars.
    /// </summary>
    /// <returns>The moving cars.</returns>
    /// <param name="obj">Object.</param>
    public IEnumerator RepositioningMovingCars(GameObject obj)
    {
        // After 30 seconds, restores the MovingCar tag, re-enables visuals, and puts the car back
        // at its saved path start with zero rotation.
        yield return new WaitForSeconds(30.0f);
        obj.tag = "MovingCar";
        EnableMesh(obj.transform);
        obj.transform.rotation = Quaternion.identity;
        CarControllerCartoon carcontroller = obj.GetComponent<CarControllerCartoon>();
        // pathIndex goes back to saveStartIndex before the position is read from path, so the car
        // resumes from its first waypoint.
        carcontroller.pathIndex = carcontroller.saveStartIndex;
        carcontroller.transform.position = carcontroller.path[carcontroller.pathIndex].position;
        carcontroller.enabled = true;
        obj.GetComponent<CarControllerCartoon>().isDead = false;
        // Sets layer 17 on the car and every child.
        PlayerShootingBehaviour.SetLayerRecursively(obj, 17);
    }

    /// <summary>
    /// Enables the mesh.
    /// </summary>
    /// <param name="car">Car.</param>
    void EnableMesh(Transform car)
    {
        // Restores the renderer, collider and white material colour, then reactivates each direct
        // child and re-enables engine sound when a CarPhysics component is present.
        car.GetComponent<MeshRenderer>().enabled = true;
        car.GetComponent<BoxCollider>().enabled = true;
        car.GetComponent<MeshRenderer>().material.color = Color.white;

        for (int i = 0; i < car.childCount; i++)
        {
            car.GetChild(i).gameObject.SetActive(true);
        }
        if (car.GetComponent<CarPhysics>())
        {
            car.GetComponent<CarPhysics>().EnableSound();
        }

    }
}

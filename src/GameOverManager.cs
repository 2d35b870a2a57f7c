/*
 * Moves a level to its end state. A completion zeroes the gun timer and waits briefly before
 * switching to camera rotation. Update then, once per completion, either shows the rate-us popup
 * or sets the level-complete sound and state. A failure starts camera rotation, plays a ragdoll or
 * death animation and then sets the crashed state.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    private GameObject player;

    private float rotate;
    private int rotationAngle = 250;
    private bool isRotateCamera;

    private Animator anim;
    /// <summary>
    /// Set once the completion handling in Update has run.
    /// </summary>
    private bool isCompleteRotation;

    private bool isLevelCompletion;

    enum LevelState { LEVELCOMPLETE, LEVELFAIL };
    /// <summary>
    /// Defaults to LEVELCOMPLETE, but Update stays idle until LevelComplete sets isLevelCompletion.
    /// </summary>
    private LevelState state;

    void Start()
    {
        anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
        isRotateCamera = false;
        player = GameObject.FindWithTag("Player");
        // Clears the shared level outcome flags at scene start.
        Variables.isLevelComplete = false;
        Variables.isLevelFail = false;
        Variables.isLevelSuccessfull = false;
    }

    void Update()
    {
        // All three conditions must hold. The flag is cleared straight away, so this block runs
        // once per LevelComplete call even though the state stays CAMERAROTATION for many frames.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION && state == LevelState.LEVELCOMPLETE && isLevelCompletion)
        {
            isLevelCompletion = false;
            Variables.rateCount++;
            // Counts completions: at the third career-mode completion without a rating, the rate
            // popup shows instead of the completion sound and state, and the count restarts at 0.
            if (Variables.rateCount >= 3 && !UserPrefs.isRatesUS && Variables.currentModeType == Variables.ModeType.CAREERMODE)
            {
                Instantiate(Resources.Load("uGUIMenus/RateUsConfirmation"));
                Variables.rateCount = 0;
            }
            else
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
            }
        }
    }

    public void LevelComplete()
    {
        if (SingletonForScripts<Refrences>.Instance.Player)
            SingletonForScripts<Refrences>.Instance.Player.GetComponent<ShootingController>().Gun_Timer = 0;
        state = LevelState.LEVELCOMPLETE;
        isLevelCompletion = true;
        // The 0.1-second delay lets this frame finish before the state moves to CAMERAROTATION,
        // which is what Update waits for.
        Invoke("setCameraRotation", 0.1f);
    }

    public void LevelFail()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
        if (PlayerRegdoll.enableRagDoll)
        {
            PlayerRegdoll.Instance.EnableRagDoll(2.5f);
        }
        else
        {
            anim.SetBool("Death", true);
        }
        // With state set to LEVELFAIL, the completion branch in Update can't fire for this
        // failure.
        state = LevelState.LEVELFAIL;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.CRASHED);
    }
    private void setCameraRotation()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
    }
}

/*
 * Yes replaces this dialog with the LevelRateUs menu loaded from Resources; no unmutes per the
 * saved flags, marks the prompt answered, saves and returns to level complete with the completion
 * sound.
 */
using UnityEngine;

public class RateUsConfirmationListener : MonoBehaviour
{
    void Awake()
    {

    }

    public void onBtnYes()
    {
        Instantiate(Resources.Load("uGUIMenus/LevelRateUs"));
        Destroy(gameObject);
    }

    public void onBtnNo()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        // Declining sets the same flag as rating, so the prompt counts as answered either way.
        UserPrefs.isRatesUS = true;
        UserPrefs.Save();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
        Destroy(gameObject);
    }

}

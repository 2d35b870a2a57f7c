/*
 * Popup offering a rewarded video for either free or killer mode. Start loads UserPrefs, finds the
 * ModeSelectionListner on the object tagged MainMenu and shows the image matching its isFree
 * choice. The video button then flags the matching mode in Variables, logs a design event, asks
 * AdsManager for the video and destroys the popup. The other buttons close the popup and restore
 * menu or sound state through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class VideoAdConfirmation : MonoBehaviour
{
    public Image FreeModeText;
    public Image KillerModeText;
    ModeSelectionListner modeSelection;

    // Use this for initialization
    void Start()
    {
        UserPrefs.Load();
        MenuManager.Avaliable = true;
        // Throws if no active object carries the MainMenu tag, since FindWithTag then returns
        // null; CheckMode and onVideoBtnClick both depend on this reference.
        modeSelection = GameObject.FindWithTag("MainMenu").GetComponent<ModeSelectionListner>();
        CheckMode();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void CheckMode()
    {
        // Only one of the two images is enabled; the other keeps whatever state it had in the
        // scene.
        if (modeSelection.isFree == true)
        {
            FreeModeText.enabled = true;
        }
        else
        {
            KillerModeText.enabled = true;
        }
    }

    public void BtnOnClick()
    {
        // Compares this GameObject's name, so the cancel path runs only when the script sits on an
        // object named btn_Cancel.
        if (name.Equals("btn_Cancel"))
        {
            Close();
            MenuManager.Avaliable = true;
        }
    }

    public void onVideoBtnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        MenuManager.Avaliable = true;
        SingeltonBase<GameManager>.Instance.SetVideoAdVariables();
        if (modeSelection.isFree == true)
        {
            Variables.isFreeModeBtnSource = true;
        }
        else
        {
            Variables.isKillerModeBtnSource = true;
        }
        Debug.Log(Variables.isKillerModeBtnSource);

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Rewarded Ad:Request");
        SingletonForScripts<AdsManager>.Instance.ShowRewardedVideo();
        Destroy(gameObject);
    }

    public void Close()
    {
        MenuManager.Avaliable = true;
        Destroy(GameObject.FindWithTag("VideoAd"));
        // Passing the previous game state returns the game to the screen shown before the popup.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
    }

    public void onBackBtnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
        Destroy(GameObject.FindWithTag("VideoAd"));
        Destroy(gameObject);
    }

    public void onStoreBtnClick()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Levels:CoinsStore");
        Destroy(GameObject.FindGameObjectWithTag("VideoAd"));
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);

    }

}

/*
 * Drives the settings dialog, where each button carrying this script reads its own GameObject name
 * to decide its role. On Start every copy fades the dialog in, finds the sound and music buttons
 * and a ReferenceScript holder that supplies sprites, and the cancel copy also matches both icons
 * and the mute state to the saved flags. The toggles flip a saved flag, swap the icon, mute or
 * unmute, then save. Close shows the CPOverall panel again if Start hid it, destroys the dialog
 * and returns to the main menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSettingsListener : MonoBehaviour
{

    /// <summary>
    /// Found by tag in Start; SetSound and SetMusic use them, so Start must have run first.
    /// </summary>
    private GameObject btnMusic, btnSound;
    private ReferenceScript references;
    /// <summary>
    /// Every Image and Text under this object's parent, gathered once for the fade-in.
    /// </summary>
    private Image[] Images;
    private Text[] Text;

    /// <summary>
    /// If True then showing the UI here else do not show the UI here.
    /// </summary>
	private static bool isCPOverallAvailable;
	public GameObject gdprPanel;
    // Use this for initialization
    void Start()
    {
		// The first FindWithTag guards against the Tapdaq UI manager being absent, and the flag is
		// set only when the panel was active, so Close restores only what was hidden here. Being
		// static, the flag is shared by every copy of this script.
		if(GameObject.FindWithTag("TapdaqUIManager")  && GameObject.FindWithTag("TapdaqUIManager").transform.Find("CPOverall").gameObject.activeSelf)
		{
			isCPOverallAvailable = true;
			GameObject.FindWithTag("TapdaqUIManager").transform.Find("CPOverall").gameObject.SetActive(false);
		}
		
        Images = transform.parent.GetComponentsInChildren<Image>();
        Text = transform.parent.GetComponentsInChildren<Text>();
        SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0f, 0f);
        SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 1f, 0.5f);
        btnMusic = GameObject.FindWithTag("btnMusic");
        btnSound = GameObject.FindWithTag("btnSound");

        // The referrer prefab is loaded from Resources only when no object tagged "Referrer"
        // exists, so an existing one is reused.
        if (GameObject.FindWithTag("Referrer") == null)
        {
            GameObject referrer = (GameObject)Instantiate(Resources.Load("Referrer"));
            references = referrer.GetComponent<ReferenceScript>();
        }
        else
        {
            references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
        }
        // Only the cancel copy does this sync, so icons and mute state are set once per dialog
        // opening rather than once per button.
        if (gameObject.name.Equals("btn_Cancel")) {
            SingeltonBase<SubMenuManager>.Instance.EnableBackground();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            if (!UserPrefs.isSound)
            {
                btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-off");
                SingeltonBase<SoundManager>.Instance.MuteSound();
            }
            else
            {
                btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-on");
                SingeltonBase<SoundManager>.Instance.UnMuteSound();
            }
            if (!UserPrefs.isMusic)
            {
                btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-off");
                SingeltonBase<SoundManager>.Instance.MuteMusic();
            }
            else
            {
                btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-on");
                SingeltonBase<SoundManager>.Instance.UnMuteMusic();
            }
        }
		
		

    }

    public void BtnOnClick()
    {
        if (name.Equals("SoundToggle"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SetSound();
        }
        else
        if (name.Equals("MusicToggle"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SetMusic();
        }
        else
        if (name.Equals("btn_Cancel"))
        {
			Close ();
        }
    }

    /// <summary>
    /// Flips isSound and applies it, e.g. true becomes false, the icon becomes "sound-off", sound
    /// is muted, and the flag is saved.
    /// </summary>
    public void SetSound()
    {
        if (UserPrefs.isSound)
        {
            UserPrefs.isSound = false;
            btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-off");
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        else
        {
            UserPrefs.isSound = true;
            btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-on");
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        UserPrefs.Save();
    }

    public void SetMusic()
    {
        if (UserPrefs.isMusic)
        {
            UserPrefs.isMusic = false;
            // Each reference is checked before the icon swap, so a missing button, Image or sprite
            // skips only the icon; the flag, the mute and the save still happen.
            if(btnMusic != null && btnMusic.GetComponent<Image>() != null && references != null && references.GetSprite("music-off") != null)
            	btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-off");
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }
        else
        {
            UserPrefs.isMusic = true;
            if(btnMusic != null && btnMusic.GetComponent<Image>() != null && references != null && references.GetSprite("music-on") != null)
            	btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-on");
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        UserPrefs.Save();
    }
	

	public void Close()
	{
		// Shows the panel again that Start hid, on whichever button's copy hid it.
		if (isCPOverallAvailable)
		{
			isCPOverallAvailable = false;

			GameObject.FindObjectOfType<TapdaqUIManager>().Overall.SetActive(true);
		}
		// Destroys by tag rather than this gameObject, so the whole dialog goes whichever button
		// calls Close.
		Destroy(GameObject.FindWithTag("LevelSettings"));
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
    }

    /// <summary>
    /// Plays the click sound, logs the event and opens the privacy page outside the game.
    /// </summary>
    public void PrivacyPolicy()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelSettings:PrivacyPolicy");
        Application.OpenURL("http://www.brilaro.com/privacy");
    }
	
	/// <summary>
	/// Loads the revoke panel by that exact resource name; the settings dialog is not destroyed
	/// here and stays beneath it.
	/// </summary>
	public void RevokeGDPR()
	{
	Instantiate(Resources.Load("DGPRRevokePanel",typeof(GameObject)));

	}


}

/*
 * Runs the pause and exit panel that appears during play. On creation it fades its UI in, hides
 * the gameplay controls, freezes time in single-player and mutes any audio the player has on. Each
 * button handler then undoes that and resumes, restarts or loads the menu scene. Awake must run
 * before the toggle handlers, because it finds the tagged music and sound buttons and the sprite
 * source they use. Every way out first sets sound and music back from the stored preferences,
 * resets Time.timeScale to 1 and hands the next state to GameManager. Start and BtnOnClick branch
 * on the name of the object the script is on, so one script serves several panel objects.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class LevelExitListener : MonoBehaviour
{
	GameObject btnMusic;
	GameObject btnSound;

	GameObject manager;
	Scrollbar TiltSensitivityBar;

	/// <summary>
	/// Gathered from all children in Awake and passed to the fader together with Text, so every
	/// child graphic fades as one group.
	/// </summary>
	Image[] Images;
	Text[] Text;
	/// <summary>
	/// Sprite source for the audio toggles. Awake takes it from the object tagged Referrer, or
	/// instantiates the Referrer resource when no such object exists.
	/// </summary>
	ReferenceScript references;

	public Button btn_Home;
	public Button btn_resume;
	public Button btn_restart;

	public Text ObjectiveText;

	public Animator MainPanel;

	public GameObject DefaultPanel;
	public GameObject disconnectedPanel;


	void Awake()
	{
		// Firing stays off while the panel is up. The resume and close paths turn it back on.
		Variables.isFireButtonEnabled = false;
		Images = GetComponentsInChildren<Image>();
		Text = GetComponentsInChildren<Text>();
		// The first call snaps every graphic to alpha 0 with no duration. The second then fades
		// them from fully hidden to fully shown over 0.5 seconds.
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0.0f, 0.0f);
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 1.0f, 0.5f);

		TiltSensitivityBar = gameObject.GetComponentInChildren<Scrollbar>();

		btnMusic = GameObject.FindWithTag("btnMusic");
		btnSound = GameObject.FindWithTag("btnSound");

		if (GameObject.FindWithTag("Referrer") == null)
		{
			GameObject referrer = (GameObject)Instantiate(Resources.Load("Referrer"));
			references = referrer.GetComponent<ReferenceScript>();
		}
		else
		{
			references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		}

		// The starting sprites mirror the stored preferences. SetSound and SetMusic keep them
		// matched after each toggle.
		if (!UserPrefs.isSound)
		{
			btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-off");
		}
		else
		{
			btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-on");
		}

		if (!UserPrefs.isMusic)
		{
			btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-off");
		}
		else
		{
			btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-on");
		}

		// Online play has no restart button. If the other player has left, the disconnected panel
		// replaces the default one and the event is logged.
		if (UserPrefs.isMultiplayerMode)
		{
			btn_restart.gameObject.SetActive(false);

			if (UserPrefs.PlayerLeftTheRoom)
			{
				DefaultPanel.SetActive(false);
				disconnectedPanel.SetActive(true);
				GAManager.Instance.LogDesignEvent("Gameplay:Online:Disconnected");
			}
		}
	}

	void Start()
	{
		Refrences.Instance.ShowAndControls(false, 0f);

		// Time freezes only offline. In multiplayer the match keeps running behind the panel.
		if (!UserPrefs.isMultiplayerMode)
		{
			Time.timeScale = 0;
		}

		// Cached here and used only by the btn_Home branch of BtnOnClick, so that branch depends
		// on Start having run.
		manager = GameObject.FindWithTag("Manager");

		// These name checks let the same script behave differently on each panel object it is
		// attached to.
		if (gameObject.name.Equals("btnCancel"))
		{
			GAManager.Instance.LogDesignEvent("Gameplay:LevelExit");
			SubMenuManager.Instance.EnableBackground();
		}
		if (gameObject.name.Equals("btn_Restart"))
		{
			AdsManager.Instance.ShowAdOnLevelEnd();
		}

		Variables.isPaused = true;

		// Audio the player has enabled is muted while paused; audio that is off is already silent.
		// Every exit handler restores both channels from the same flags.
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.MuteSound();
		}

		if (UserPrefs.isMusic)
		{
			SoundManager.Instance.MuteMusic();
		}

		// In free mode with neither career nor survival unlocked, restart is hidden and the home
		// and resume buttons are moved to fixed anchored positions.
		if (!Refrences.Instance.CareerMode && !UserPrefs.survivalModeUnlocked && Variables.currentModeType == Variables.ModeType.FREEMODE)
		{
			btn_Home.GetComponent<RectTransform>().anchoredPosition = new Vector2(-177f, -169f);
			btn_resume.GetComponent<RectTransform>().anchoredPosition = new Vector2(191f, -169f);
			btn_restart.gameObject.SetActive(false);
		}
	}

	public void onHomeBtnClick()
	{
		// Leaves the Photon room and lobby only when actually in a room. Offline, the button goes
		// straight to the menu.
		if (UserPrefs.isMultiplayerMode && PhotonNetwork.InRoom)
		{
			PhotonNetwork.LeaveRoom();
			PhotonNetwork.LeaveLobby();
		}

		// Every handler uses this restore pattern: each channel is unmuted if its preference is on
		// and muted otherwise, which undoes the mutes from Start.
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteSound();
		}
		else
		{
			SoundManager.Instance.MuteSound();
		}

		if (UserPrefs.isMusic)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		else
		{
			SoundManager.Instance.MuteMusic();
		}

		Constants.isMegaKillContinue = false;
		// Time.timeScale is global, so the paused value of 0 would otherwise carry into the next
		// scene.
		Time.timeScale = 1;
		AdsManager.Instance.ShowAdOnLevelEnd();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
	}

	public void onRetryBtnClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteSound();
		}
		else
		{
			SoundManager.Instance.MuteSound();
		}

		if (UserPrefs.isMusic)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		else
		{
			SoundManager.Instance.MuteMusic();
		}

		Constants.isMegaKillContinue = false;
		Time.timeScale = 1;
		Variables.isLoadingSpinner = false;
		AdsManager.Instance.ShowAdOnLevelEnd();

		// In career mode the mission type is set again before the loading state is entered.
		if (Refrences.Instance.CareerMode)
		{
			GameManager.Instance.setMissionType();
		}

		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		// The reload runs as a coroutine started on this object, so the handler returns at once.
		StartCoroutine(MenuManager.Instance.LoadScene(1f));
	}

	public void OnResumeButtonClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteSound();
		}
		else
		{
			SoundManager.Instance.MuteSound();
		}

		if (UserPrefs.isMusic)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		else
		{
			SoundManager.Instance.MuteMusic();
		}

		Time.timeScale = 1;
		Variables.isFireButtonEnabled = true;
		Variables.isPaused = false;
		// GoBack starts the panel's exit animation, and the LevelExit object is destroyed right
		// after.
		MainPanel.SetBool("GoBack", true);
		Refrences.Instance.ShowAndControls(true, 1f);
		Destroy(GameObject.FindWithTag("LevelExit"));
		// Zeroing the player's stored x and y and both animator joystick floats keeps movement
		// input from before the pause from carrying into resumed play.
		Refrences.Instance.playerBody.x = 0;
		Refrences.Instance.playerBody.y = 0;
		Refrences.Instance.playerAnim.SetFloat("JoystickFactor", 0);
		Refrences.Instance.playerAnim.SetFloat("JoystickFactorX", 0);

		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
	}

	public void onNextBtnClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteSound();
		}
		else
		{
			SoundManager.Instance.MuteSound();
		}

		if (UserPrefs.isMusic)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		else
		{
			SoundManager.Instance.MuteMusic();
		}

		// Fades the graphics back to full opacity over 0.5 seconds just before the menu scene
		// loads.
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 1.0f, 0.5f);
		Time.timeScale = 1;
		AdsManager.Instance.ShowAdOnLevelEnd();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
	}

	/// <summary>
	/// Resumes play like OnResumeButtonClick, but without the GoBack animation or resetting the
	/// player's input.
	/// </summary>
	public void BtnOnClose()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteSound();
		}
		else
		{
			SoundManager.Instance.MuteSound();
		}

		if (UserPrefs.isMusic)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		else
		{
			SoundManager.Instance.MuteMusic();
		}

		Time.timeScale = 1;
		Variables.isFireButtonEnabled = true;
		Variables.isPaused = false;
		Refrences.Instance.ShowAndControls(true, 1f);
		Destroy(GameObject.FindWithTag("LevelExit"));
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
	}

	/// <summary>
	/// Flips the stored sound flag, swaps the button sprite to match and saves at once.
	/// SoundManager's mute state follows only when a handler closes the panel.
	/// </summary>
	public void SetSound()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if (UserPrefs.isSound)
		{
			UserPrefs.isSound = false;
			btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-off");
		}
		else
		{
			UserPrefs.isSound = true;
			btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-on");

		}
		UserPrefs.Save();
	}

	public void SetMusic()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if (UserPrefs.isMusic)
		{
			UserPrefs.isMusic = false;
			btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-off");
		}
		else
		{
			UserPrefs.isMusic = true;
			btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-on");

		}
		UserPrefs.Save();
	}

	/// <summary>
	/// Chooses a branch by the name of the host object. A name outside the four checked gets only
	/// the audio restore.
	/// </summary>
	public void BtnOnClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteSound();
		}
		else
		{
			SoundManager.Instance.MuteSound();
		}

		if (UserPrefs.isMusic)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		else
		{
			SoundManager.Instance.MuteMusic();
		}

		if (gameObject.name.Equals("btn_Resume") || gameObject.name.Equals("No_Btn"))
		{
			Time.timeScale = 1;
			Variables.isFireButtonEnabled = true;
			Variables.isPaused = false;
			MainPanel.SetBool("GoBack", true);
			Refrences.Instance.ShowAndControls(true, 1f);
			Destroy(GameObject.FindWithTag("LevelExit"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);

		}
		else if (gameObject.name.Equals("btn_Restart"))
		{
			AdsManager.Instance.ShowAdOnLevelEnd();
			// Outside career mode, a restart adds one to UserPrefs.megaKillCount.
			if (Variables.currentModeType != Variables.ModeType.CAREERMODE)
			{
				UserPrefs.megaKillCount += 1;
			}
			Constants.isMegaKillContinue = false;
			Time.timeScale = 1;
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			Variables.isPaused = false;
			// Loads the gameplay scene directly, rather than through the coroutine used by
			// onRetryBtnClick.
			Application.LoadLevel("ScaryGoat2017_Env02");
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);

		}
		else if (gameObject.name.Equals("btn_Home"))
		{
			AdsManager.Instance.ShowAdOnLevelEnd();
			Variables.isPaused = false;
			Destroy(GameObject.FindWithTag("LevelExit"));
			// Uses the PauseResume component on the manager object that Start cached, to unfreeze
			// and resume before leaving.
			manager.GetComponent<PauseResume>().UnFreeze();
			manager.GetComponent<PauseResume>().resumeGame();
			Time.timeScale = 1;
			GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
			Application.LoadLevel("MenuScene");

			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);

		}
		else if (gameObject.name.Equals("btn_LevelSelection"))
		{
			// Resets only time and state here; no scene is loaded.
			Time.timeScale = 1;
			GameManager.Instance.ChangeState(GameManager.GameState.MAINMENU);

		}
	}
}

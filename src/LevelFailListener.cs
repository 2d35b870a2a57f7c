/*
 * Runs the level-failed panel. It fades in, hides the gameplay controls, sets the failure flag
 * and, when sound is on, silences all audio except effects. Its buttons restore music and reset
 * Time.timeScale, then go to the menu, reload the level, open player selection or skip ahead.
 * Skipping goes through ShowSkipMenu, which checks the level counters and unlock arrays in
 * UserPrefs. From them it opens the level-skip state, moves on with NextLevel, or shows a
 * locked-level prompt. NextLevel changes and saves the level and episode before loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailListener : MonoBehaviour
{
	GameObject manager;

	Image[] Images;
	Text[] Text;

	void Awake()
	{
		Images = GetComponentsInChildren<Image>();
		Text = GetComponentsInChildren<Text>();
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0.0f, 0.0f);
		// Snaps the graphics to transparent, then fades them in over one second.
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 1.0f, 1f);
		SingletonForScripts<Refrences>.Instance.ShowAndControls(false, 0f);
	}

	void Start()
	{
		manager = GameObject.FindWithTag("Manager");

		Variables.isLevelFail = true;

		if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
		{
			// Career failures are logged with a one-based number; for example, currentLevel 4 logs
			// as 5.
			GAManager.Instance.LogDesignEvent("GamePlay:LevelFailed" + (UserPrefs.currentLevel + 1));
		}

		if (UserPrefs.isSound)
		{
			// Runs only with sound on. Every button handler unmutes music under the same flag.
			SoundManager.Instance.muteMusicExceptEffectSource();
		}
	}

	public void onHomeBtnClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		AdsManager.Instance.ShowAdOnLevelEnd();
		Time.timeScale = 1;
		Destroy(GameObject.FindWithTag("LevelFail"));
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
	}

	public void onRetryBtnClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		AdsManager.Instance.ShowAdOnLevelEnd();
		Time.timeScale = 1;
		Destroy(GameObject.FindWithTag("LevelFail"));
		// Also removes any locked-level prompt that ShowSkipMenu opened.
		Destroy(GameObject.FindWithTag("LockedLevelSkip"));
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(MenuManager.Instance.LoadScene(1f));
	}

	public void onSkipBtnClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		AdsManager.Instance.ShowAdOnLevelEnd();
		Time.timeScale = 1;

		ShowSkipMenu();
	}

	public void onUpgradeBtnClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		AdsManager.Instance.ShowAdOnLevelEnd();

		Time.timeScale = 1;

		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PLAYERSELECTIONMENU);
		Application.LoadLevel("MenuScene");
	}

	public void onCloseBtnClick()
	{
		if (UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		Time.timeScale = 1;
		Destroy(GameObject.FindWithTag("LevelFail"));
	}

	private void ShowSkipMenu()
	{
		// Past the level count, if currentEpisode is below the unlock array length and its
		// episodeUnlockArray entry is still false, the skip state opens. Otherwise the game
		// returns to the menu.
		if (UserPrefs.currentLevel + 1 >= Constants.NUMBER_OF_LEVELS)
		{
			if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length && !UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode])
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
			}
			else
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
			}
		}
		else if (UserPrefs.currentLevel + 1 < UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
		{
			NextLevel();
		}
		else if (!GameObject.FindGameObjectWithTag("LockedLevelSkip"))
		{
			Instantiate(Resources.Load("uGUIMenus/LockedLevelSkip"));
		}
	}

	/// <summary>
	/// Past the last level this unlocks and saves the next episode before loading. Otherwise it
	/// moves one level on.
	/// </summary>
	public void NextLevel()
	{
		if (UserPrefs.currentLevel + 1 >= Constants.NUMBER_OF_LEVELS)
		{
			if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
				// Marks the entry at the old episode index unlocked, then moves to the next
				// episode at level 0 and saves before LevelOfNextEp loads anything.
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;
				UserPrefs.currentEpisode += 1;
				UserPrefs.currentLevel = 0;
				UserPrefs.Save();
				LevelOfNextEp();
			}
			else
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
			}
		}
		else
		{
			UserPrefs.currentLevel += 1;
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			// Moves the level index on by one and reloads through the coroutine with a zero
			// argument.
			StartCoroutine(MenuManager.Instance.LoadScene(0f));
		}
	}

	void LevelOfNextEp()
	{
		// If a vehicle menu is present, the menu scene opens on it first; otherwise the new
		// episode's first level loads directly.
		if (MenuManager.Instance.isVehicleMenuPresent)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			StartCoroutine(MenuManager.Instance.LoadScene(0f));
		}

	}

	/// <summary>
	/// Once currentLevel reaches levelsPerEpisode and the episode index is in range, this unlocks
	/// the entry at currentEpisode. It also sets unlockLevelsArrays at currentEpisode - 1 to 6 and
	/// at currentEpisode to 1, then saves.
	/// </summary>
	void UnlockNextEpisode()
	{
		if (UserPrefs.currentLevel >= Constants.levelsPerEpisode)
		{

			Debug.Log("Next Episode Unlocked");
			if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] = 6;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode] = 1;
				UserPrefs.Save();
			}
		}
	}
}

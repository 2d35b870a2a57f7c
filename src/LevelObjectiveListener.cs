/*
 * Shows the mission briefing before a career level starts. While it is open, MenuManager.Avaliable
 * is false, and both buttons set it back to true before the panel goes. Begin sets career mode,
 * switches to the next menu and fades out this panel and the level-selection menu; Cancel plays a
 * slide-out instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelObjectiveListener : MonoBehaviour
{
	public Text MissionText;
	public Text MissionText2;

	Image[] Images;
	Text[] Text;

	private MainMenuListener mainMenu;

	public Animator PanelAnimator;

	void Awake()
	{
		MenuManager.Avaliable = false;
		mainMenu = GameObject.FindWithTag("LevelSelectionMenu").GetComponent<MainMenuListener>();
		Images = GetComponentsInChildren<Image>();
		Text = GetComponentsInChildren<Text>();

		// The first two levels get the tutorial subtitle, and every other level gets the
		// three-star hint.
		if (UserPrefs.currentLevel == Constants.Levels.LEVEL_ONE || UserPrefs.currentLevel == Constants.Levels.LEVEL_TWO)
		{
			MissionText2.text = "Tutorial Level";
		}
		else
		{
			MissionText2.text = "Kill Fast To Earn 3 Stars";
		}
	}

	void Start()
	{

	}

	void Effect()
	{
	}

	public void onBeginBtnClick()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE);

		MenuManager.Avaliable = true;

		Variables.currentModeType = Variables.ModeType.CAREERMODE;
		GameObject.FindGameObjectWithTag("LevelSelectionMenu").GetComponent<LevelSelectionMenuListener>().glowImage.enabled = false;
		MenuManager.Instance.SwitchNextMenu();
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0.0f, 0.5f);
		SingletonForScripts<FadeInOut>.Instance.CrossFade(mainMenu.Text, mainMenu.Images, 0.0f, 0.5f);
		// Destruction waits one second so the 0.5-second fades can finish.
		Destroy(gameObject, 1f);
	}

	public void onCancelBtnClick()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE);

		MenuManager.Avaliable = true;

		PanelAnimator.SetBool("SlideOut", true);
		// Waits 0.4 seconds so the SlideOut animation can play before the panel is removed.
		Destroy(gameObject, 0.4f);
	}
}

/*
 * Runs the career-mode tutorial popups as timed chains, each saving a UserPrefs flag once done. On
 * level one, a joystick, jump and attack chain starts from Start. Each disable call hides its
 * popup, saves its flag and queues the next step with Invoke. On level two, the camera popup leads
 * to the aim popup, and DisableAim leads to the grapple popup. The fire and grenade popups start
 * only when called from outside. AutoDisableTutorial hides a popup after 4.5 seconds without
 * saving its flag, so that popup can show again in a later session.
 */
using System;
using System.Collections;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public GameObject JoystickTutorial;

	public GameObject Jump;

	public GameObject FireTutorial;

	public GameObject Cameratutorial;

	public GameObject GernadeTutorial;

	public GameObject AttackTutorial;

	public GameObject AimTutorial;

	public GameObject GrappleTutorial;

	public GameObject AimDisableTutorial;

	private bool JustOnce;

	private void Start()
	{
		TutorialSetup();
		// TutorialSetup checks for level one itself, so only level two is decided here.
		if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == Constants.Levels.LEVEL_TWO)
		{
			CameraSetupTutorial();
		}
	}

	private void Update()
	{
	}

	public void CameraSetupTutorial()
	{
		if (!UserPrefs.cameratutorial1)
		{
			Invoke("waitCameraSetupTutorial", 1f);
		}
	}

	private IEnumerator AutoDisableTutorial(GameObject tutorial)
	{
		yield return new WaitForSeconds(4.5f);
		// Only hides a popup that is still visible. Its UserPrefs flag is left unset.
		if (tutorial.activeSelf)
		{
			tutorial.SetActive(false);
		}
	}

	public void waitCameraSetupTutorial()
	{
		// The camera, aim and grapple steps all check GrappleTutorial, so once the grapple step is
		// saved, none of the level-two chain shows again.
		if (!UserPrefs.GrappleTutorial)
		{
			Cameratutorial.SetActive(true);
			StartCoroutine(AutoDisableTutorial(Cameratutorial));
			// The aim popup appears 5 seconds after the camera popup, which auto-hides at 4.5
			// seconds, so the two never show together.
			StartCoroutine(Enable_Aim_Tutorial(5f));
		}
	}

	public void TutorialSetup()
	{
		if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == Constants.Levels.LEVEL_ONE && !UserPrefs.joysticktutorial)
		{
			Invoke("JoystickTutorialCallEnable", 1f);
		}
	}

	public void JoystickTutorialCallEnable()
	{
		JoystickTutorial.SetActive(true);
		StartCoroutine(AutoDisableTutorial(JoystickTutorial));
	}

	public void JoystickTutorialCallDisable()
	{
		// Acts only in career mode on level one. Elsewhere the flag is not saved and the jump step
		// is never queued.
		if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == Constants.Levels.LEVEL_ONE)
		{
			JoystickTutorial.SetActive(false);
			UserPrefs.joysticktutorial = true;
			UserPrefs.Save();
			// Invoke finds the method by its name, so this string must match
			// JumpTutorialCallEnable exactly.
			Invoke("JumpTutorialCallEnable", 0.8f);
		}
	}

	public void JumpTutorialCallEnable()
	{
		if (!UserPrefs.jumptutorial)
		{
			Jump.SetActive(true);
			StartCoroutine(AutoDisableTutorial(Jump));
		}
	}

	public void JumpTutorialCallDisable()
	{
		if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == Constants.Levels.LEVEL_ONE)
		{
			Jump.SetActive(false);
			UserPrefs.jumptutorial = true;
			UserPrefs.Save();
			Invoke("AttackTutorialCallEnable", 0.5f);
		}
	}

	public void AttackTutorialCallEnable()
	{
		if (!UserPrefs.attackTutorial)
		{
			AttackTutorial.SetActive(true);
			StartCoroutine(AutoDisableTutorial(AttackTutorial));
		}
	}

	public void AttackTutorialCallDisable()
	{
		if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == Constants.Levels.LEVEL_ONE)
		{
			AttackTutorial.SetActive(false);
			UserPrefs.attackTutorial = true;
			UserPrefs.Save();
		}
	}

	public void FireTutorialCallEnable()
	{
		if (!UserPrefs.fireTutorial)
		{
			FireTutorial.SetActive(true);
			// Showing the fire popup closes the jump and attack steps, which on level one also
			// saves their flags.
			if (Jump.activeSelf)
			{
				JumpTutorialCallDisable();
			}
			if (AttackTutorial)
			{
				AttackTutorialCallDisable();
			}
			StartCoroutine(AutoDisableTutorial(FireTutorial));
		}
	}

	public void FireTutorialCallDisable()
	{
		StartCoroutine(DisablePopupWithDelay("fire"));
	}

	private IEnumerator DisablePopupWithDelay(string popupName)
	{
		yield return new WaitForSeconds(1f);
		// The match ignores case and looks for a substring, and "fire" is checked before
		// "gernade".
		if (popupName.ToLower().Contains("fire"))
		{
			FireTutorial.SetActive(false);
			UserPrefs.fireTutorial = true;
			UserPrefs.Save();
		}
		else if (popupName.ToLower().Contains("gernade"))
		{
			GernadeTutorial.SetActive(false);
			UserPrefs.gernadeTutorial = true;
			UserPrefs.Save();
		}
	}

	public void GernadeTutorialCallEnable()
	{
		if (!UserPrefs.gernadeTutorial)
		{
			GernadeTutorial.SetActive(true);
			if (Jump.activeSelf)
			{
				JumpTutorialCallDisable();
			}
			if (AttackTutorial)
			{
				AttackTutorialCallDisable();
			}
			StartCoroutine(AutoDisableTutorial(GernadeTutorial));
		}
	}

	public void GernadeTutorialCallDisable()
	{
		StartCoroutine(DisablePopupWithDelay("gernade"));
	}

	private IEnumerator Enable_Aim_Tutorial(float wait)
	{
		yield return new WaitForSeconds(wait);
		if (!UserPrefs.GrappleTutorial)
		{
			AimTutorial.SetActive(true);
			// Also turns on the first child of the main camera's transform.
			Camera.main.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	public void DisableAim()
	{
		StartCoroutine(Disable_Aim_Tutorial(2f));
	}

	private IEnumerator Disable_Aim_Tutorial(float wait)
	{
		yield return new WaitForSeconds(wait);
		AimTutorial.SetActive(false);
		UserPrefs.AimTutorial = true;
		UserPrefs.Save();
		// The grapple step follows half a second after the aim flag is saved.
		Invoke("Enable_Grapple_Tutorial", 0.5f);
	}

	public void Enable_Grapple_Tutorial()
	{
		if (!UserPrefs.GrappleTutorial)
		{
			// Grapple functionality is turned on only when the grapple popup has not been
			// completed before.
			SingeltonBase<EventHandler>.Instance.Enable_GrappleFunctionality();
			GrappleTutorial.SetActive(true);
		}
		// The auto-hide coroutine starts even when the popup was not shown.
		StartCoroutine(AutoDisableTutorial(GrappleTutorial));
	}

	public void Disable_Grapple_Tutorial()
	{
		GrappleTutorial.SetActive(false);
		// Saving this flag stops the camera, aim and grapple popups in all later sessions.
		UserPrefs.GrappleTutorial = true;
		UserPrefs.Save();
	}
}

/*
 * Shows one text message at a time by making a CanvasGroup fully opaque, then hides it after
 * hideDelay seconds; the instance is kept across scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
	public static Toast instance;

	private Text toast_Text;

	private CanvasGroup _canvasGroup;

	private void Awake()
	{
		instance = this;
		_canvasGroup = GetComponentInChildren<CanvasGroup>();
		toast_Text = GetComponentInChildren<Text>();
		_canvasGroup.alpha = 0f;
		DontDestroyOnLoad(gameObject);
	}

	public void Show(string message, float hideDelay = 1.5f)
	{
		toast_Text.text = message;
		_canvasGroup.alpha = 1f;
		// Calling Show again restarts the countdown, so a new message gets its full delay.
		CancelInvoke("Hide");
		Invoke("Hide", hideDelay);
	}

	private void Hide()
	{
		_canvasGroup.alpha = 0f;
	}
}

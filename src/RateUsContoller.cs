/*
 * Controls star rating, with each star button's name ending in its count. A click shows filled
 * stars and hides empty ones up to that count. Half a second later RateUs logs, opens the store
 * page, saves, destroys the dialog, unmutes per the saved flags and returns to level complete.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateUsContoller : MonoBehaviour {
	private GameObject filledStarsPanel;
	private GameObject emptyStarsPanel;
	// Use this for initialization
	void Start ()
	{
		filledStarsPanel = GameObject.Find ("FilledStars");
		emptyStarsPanel = GameObject.Find ("EmptyStars");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void BtnOnClick()
	{
		string name = gameObject.name;
		// The last character gives the count, e.g. "Star4" gives 4; a non-digit gives -1, which
		// leaves both loops empty.
		int noOfStars = (int)Char.GetNumericValue(name[name.Length-1]);

		// Indices start at 1 to match children named "Image1" and up, which must exist under both
		// panels up to the count.
		for (int index = 1;index <= noOfStars; index ++) {

			String starName = "Image"+index.ToString();
			filledStarsPanel.transform.Find (starName).gameObject.SetActive (true);
		}

		for (int index = 1;index <= noOfStars; index ++) {

			String starName = "Image"+index.ToString();
			emptyStarsPanel.transform.Find (starName).gameObject.SetActive (false);
		}

		// Every count, low or high, goes on to open the store page.
		Invoke ("RateUs", 0.5f);
		Variables.neverRateUs = true;
	}

	void RateUs()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("RateUS:Rate");
		if (UserPrefs.isAmazonBuild) 
		{
			Application.OpenURL	("amzn://apps/android?p=com.ralvilia.scarygoat.hellgame");
		}
		else
		{
			Application.OpenURL	("market://details?id=com.ralvilia.scarygoat.hellgame");
		}
		UserPrefs.isRatesUS = true;
		UserPrefs.Save ();
		Destroy (GameObject.FindWithTag ("RateUs"));
		if (UserPrefs.isSound) 
		{
			SingeltonBase<SoundManager>.Instance.UnMuteSound ();
		}
		if (UserPrefs.isMusic) 
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic ();
		}
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LEVELCOMPLETE)
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
	}

	void sendRateUsCall()
	{
		Debug.Log ("sendRateUsCall");
		Application.OpenURL	("market://details?id=com.ralvilia.scarygoat.hellgame");
	}
}

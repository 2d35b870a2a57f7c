/*
 * Handles the rate-prompt dialog by having each button copy of this script branch on its
 * GameObject name in BtnOnClick, log an analytics event, remove the object tagged "RateUs" and
 * move the game to the level-complete state. Star buttons call onStarBtnClick with their count
 * instead. Sound and music are unmuted first according to the saved flags. The review button, and
 * any rating of three stars or more, schedule RateUs through Invoke, so the dialog stays up until
 * that delayed call opens the store page and destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelRateUsListener : MonoBehaviour {

	/// <summary>
	/// Found by tag in Start; onStarBtnClick looks up children "Image1" to "ImageN" under it, so
	/// Start must have run before any star click.
	/// </summary>
	private GameObject starsPanel;

	// Use this for initialization
	void Start ()
	{
        starsPanel = GameObject.FindWithTag("StarsPanel");

        // Only the never-button copy enables the submenu background, so it happens once per dialog
        // rather than once for every button carrying this script.
        if (gameObject.name.Equals("btn_Never"))
        {
            SingeltonBase<SubMenuManager>.Instance.EnableBackground();
        }
    }

	public void BtnOnClick()
	{
		if (UserPrefs.isSound) 
		{
			SingeltonBase<SoundManager>.Instance.UnMuteSound ();
		}
		if (UserPrefs.isMusic) 
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic ();
		}
		if (name.Equals ("btn_Never")) 
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("RateUS:Never");
			Destroy (GameObject.FindWithTag ("RateUs"));
			Variables.neverRateUs = true;
			UserPrefs.isRatesUS = true;
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);

		} 
		else if (name.Equals ("btn_Later")) 
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("RateUS:Later");
			Destroy (GameObject.FindWithTag ("RateUs"));
			// Unlike the never branch, this branch and the ones below change state only when the
			// game is not already at LEVELCOMPLETE.
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LEVELCOMPLETE)
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
		}
		else
        if (name.Equals("btn_Cancel")) {

			SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Cancel");
            Destroy(GameObject.FindWithTag("RateUs"));
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LEVELCOMPLETE)
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
		}
        else if (name.Equals("btn_Review")) {
			// RateUs runs half a second later, so the dialog is still present while the state
			// changes here; it is destroyed inside RateUs.
			Invoke ("RateUs", 0.5f);
			UserPrefs.isRatesUS = true;
			UserPrefs.Save ();
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LEVELCOMPLETE)
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
		}      
	}

	public void onStarBtnClick(int numberOfStar)
	{
		// Stars are numbered from 1, so numberOfStar 3 enables every Image under Image1, Image2
		// and Image3; a count of 0 or less enables none.
		for (int i = 1; i <= numberOfStar; i++)
		{
			String imageName = "Image" + i;
			Image[] starImages = starsPanel.transform.Find(imageName).gameObject.GetComponentsInChildren<Image>();
			for(int j = 0; j < starImages.Length; j++)
			{
				starImages[j].enabled = true;
			}
		}
		// Three or more stars opens the store after one second, and lower ratings just close the
		// dialog; either way the prompt is marked answered and saved below.
		if (numberOfStar >= 3)
        {
            Invoke("RateUs", 1f);
        }else
		    Destroy (GameObject.FindWithTag ("RateUs"));
		
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LEVELCOMPLETE)
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
		
		UserPrefs.isRatesUS = true;
		UserPrefs.Save ();
	}

	/// <summary>
	/// Invoked by name, so the strings in BtnOnClick and onStarBtnClick must match this method's
	/// name exactly.
	/// </summary>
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
		Destroy (GameObject.FindWithTag ("RateUs"));
	}

	void sendRateUsCall()
	{
		Debug.Log ("sendRateUsCall");
		Application.OpenURL	("market://details?id=com.ralvilia.scarygoat.hellgame");
	}
}

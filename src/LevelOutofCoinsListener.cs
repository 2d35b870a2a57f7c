/*
 * Shows the out-of-coins prompt and blocks other menus through MenuManager.Avaliable while it is
 * open. Awake counts the unlocked players, and that count picks both the displayed price and which
 * of two packages a purchase requests. The store button reads the state GameManager held before
 * this prompt. It destroys the matching menu and the prompt, then enters that state again before
 * switching to STORE, so the state just before STORE is the one the player came from.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelOutofCoinsListener : MonoBehaviour {
	
	/// <summary>
	/// The number of unlocked players, counted once in Awake. More than one selects the cheaper
	/// label and the second package.
	/// </summary>
	int count;

	public Text buy_price;

	void Awake()
	{
		MenuManager.Avaliable = false;
		for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
		{
			if (UserPrefs.playerUnlockArray[i])
			{
				count++;
			}
		}

		// For example, two unlocked players give a count of 2 and the $0.99 label, while a single
		// one gives $1.99.
		if (count > 1)
		{
			buy_price.text = "$0.99?";
		}
		else
		{
			buy_price.text = "$1.99?";
		}
	}

	public void OnHomeBtnClick()
	{
        MenuManager.Avaliable = true;
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        Application.LoadLevel("MenuScene");
       
    }

	public void OnCancelBtnClick()
	{
		MenuManager.Avaliable = true;
		Close();
	}

	public void onBuyBtnClick()
	{
		if (count > 1)
		{
			GameManager.Instance.PurchasePackage("com.brilaro.rage.lion.package2");
		}
		else
		{
			GameManager.Instance.PurchasePackage("com.brilaro.rage.lion.package1");
		}
        // The prompt closes as soon as PurchasePackage returns.
        Close();

    }

	public void OnGetMoreBtnClick()
	{
		MenuManager.Avaliable = true;
		// Each branch enters the previous state again and then switches to STORE. For menu states,
		// the menu object with the matching tag is destroyed first, and the crash and time-over
		// states also log a store event.
		if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED)
		{
			GAManager.Instance.LogDesignEvent("PlayArea:LevelCrash:Store");
			Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.CRASHED);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.TIMEOVER)
		{
			GAManager.Instance.LogDesignEvent("PlayArea:LevelTimeUp:Store");
			Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TIMEOVER);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
		{
			Destroy(GameObject.FindWithTag("VehicleSelectionMenu"));
			Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU)
		{
			Destroy(GameObject.FindWithTag("EpisodeMenu"));
			Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.LEVELSELECTIONMENU)
		{
			Destroy(GameObject.FindWithTag("LevelSelectionMenu"));
			Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.EVOLVEMENU)
		{
			Destroy(GameObject.FindWithTag("EvolveMenu"));
			Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EVOLVEMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.FAMILYMENU)
		{
			Destroy(GameObject.FindWithTag("FamilyMenu"));
			Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.FAMILYMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else
		{
			// Any other previous state just closes the prompt and opens the store.
			Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
	}

	public void Close()
	{
		MenuManager.Avaliable = true;
        Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
        // Returns, with a click sound, to whatever state GameManager reports as previous.
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
    }
}

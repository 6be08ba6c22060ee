/*
 * Runs the leaderboard screen as an ItemsManager screen. On enable it shows the saved coin total.
 * Clicks are handled only in the Settled state and are routed by button name to
 * ScreenManager.LoadScreen calls that switch screens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class LeaderBoardUIItemsManager : ItemsManager {
	
	public Text           _CoinText;

	public GameObject 	  _FriendsContent;
	public GameObject     _GlobalContent;

	public GameObject     _SignIntoGoogleObj;

	public GameObject     _FriendsImage;
	public GameObject     _GlobalImage;
	
	public List<LocalLeaderBoardDetails>  _LocalLeaderBoardScores  = new List<LocalLeaderBoardDetails>();
	public List<GlobalLeaderBoardDetails> _GlobalLeaderBoardScores = new List<GlobalLeaderBoardDetails>();

	private int  mLBDataLoaded;
	private bool mbLeaderBoardDataLoaded;
	private bool mbGoogleSignedIn;

	private void Awake ()
	{
	
	}
	
	#region [override funcs]
	public override void OnEnable ()
	{
		base.OnEnable ();
		SetCoinText ();
	}
	public override void Close ()
	{
		base.Close ();
	}
	public override void OnDisable()
	{
		base.OnDisable ();
	}
	public override void EnableUIInteractions ()
	{
		base.EnableUIInteractions ();
	}
	public override void DisableUIInteractions ()
	{
		base.DisableUIInteractions ();
	}
	public override void OnBackButtonPressed ()
	{
		base.OnBackButtonPressed ();
		// Hardware back goes to the main menu, the same target as BackBtn.
		_ScreenManager.LoadScreen ("MainMenuUIItemsManager");
	}
	public override void OnSelectedEvent (GameObject pObject)
	{
		if(State == eUI_ITEMS_MANAGER_STATE.Settled)
		{
			base.OnSelectedEvent (pObject);
			// Buttons are matched by GameObject name, so a renamed button falls to the default
			// case, which only logs.
			switch(pObject.name)
			{
				case "BackBtn":
					_ScreenManager.LoadScreen ("MainMenuUIItemsManager");
					break;
				case "FreeCoinsBtn":
					break;
				case "CoinNoBtn":
					_ScreenManager.LoadScreen ("StoreScreenUIItemsManager");
					break;
				case "SettingsBtn":
					_ScreenManager.LoadScreen ("SettingsScreenUiItemsManager");
					break;
				case "AchievementsBtn":
					// Interactions are turned off before the missions screen loads; the other
					// transitions leave them as they are.
					DisableUIInteractions ();
					_ScreenManager.LoadScreen ("MissionsScreenUIItemsManager");
					break;
				case "LeaderBoardBtn":
					break;
				case "PowerUpBtn":
					_ScreenManager.LoadScreen ("UpgradesScreenUIItemsManager");
					break;
				case "CoinBtn":
					_ScreenManager.LoadScreen ("StoreScreenUIItemsManager");
					break;
				case "SignIntoGoogleBtn":
					Debug.Log ("Signed into Google");
					break;
				case "FriendsBtn":
					break;
				case "GlobalBtn":
					break;
				default:
					Debug.Log (pObject.name + "not found");
					break;
			}
		}
	}
	
	
	#endregion

	#region [game specific functions]
	private void SetCoinText()
	{
		// With no saved total, 100 is shown and written back, so the first visit seeds the coin
		// key that the menu and missions screens also read.
		int iCurrCoins = 100;
		if(PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			iCurrCoins = PlayerPrefs.GetInt (CommonData._TotalCoins);
		}
		else
		{
			PlayerPrefs.SetInt (CommonData._TotalCoins, iCurrCoins);
		}
		_CoinText.text = string.Empty + iCurrCoins;
	}
	#endregion

	#region [animation]
	public override void OnEntryAnimationCompleted ()
	{
		base.OnEntryAnimationCompleted ();
	}
	public override void OnExitAnimationCompleted ()
	{
		base.OnExitAnimationCompleted ();
	}
	#endregion
}

/// <summary>
/// Groups the Text and RawImage references for one leaderboard row; Serializable lets the inspector
/// edit them as list entries.
/// </summary>
[Serializable]
public class LocalLeaderBoardDetails
{
	public Text      _Name;
	public Text      _Score;
	public RawImage  _Image;
}

[Serializable]
public class GlobalLeaderBoardDetails
{
	public Text      _Name;
	public Text      _Score;
	public RawImage  _Image;
}

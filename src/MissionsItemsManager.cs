/*
 * Runs the missions screen: it lists the current objectives from ObjectiveHandler, shows a tick or
 * a skip button per slot from _AchievementStatus, and shows the saved multiplier and coins. A skip
 * costs 300 coins and marks the objective complete. Once all three slots are complete, the
 * multiplier goes up by one and the slots reopen. SetCoinText caches the coin total in
 * miTotalCoins, so it must run before any skip is charged.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MissionsItemsManager : ItemsManager {
	
	private int               miTotalCoins = 100;
	
	public AchievementStatus[] _AchievementStatus;

	public  Text              MissionMultiplierText;
	public	Text	          _CoinText;
	public  Text              _RewardText;
	private int               miMultiplierCount;
	private int               miCompletedAchievement;
	public  Button[]          _SkipButtonArr;
	public  GameObject[]      _TickImageObj;
	public Text[] 			_Missions;

	#region [override funcs]
	public override void OnEnable ()
	{
		base.OnEnable ();

		// SetMission marks completed slots before SkipButtonsEnabler draws the ticks, and
		// CheckAndUpdateStatus then counts those marks when deciding on a multiplier step.
		GetMultiplierPlayerPrefs ();
		SetMultiplierText ();
		SetMission ();
		SkipButtonsEnabler ();
		SetCoinText ();
		CheckAndUpdateStatus ();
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
		_ScreenManager.LoadScreen ("MainMenuUIItemsManager");
	}
	public override void OnSelectedEvent (GameObject pObject)
	{
		if(State == eUI_ITEMS_MANAGER_STATE.Settled)
		{
			base.OnSelectedEvent (pObject);
			switch (pObject.name) {
				case "BackBtn":
				_ScreenManager.LoadScreen ("MainMenuUIItemsManager");
					break;
				case "CoinNoBtn":
					_ScreenManager.LoadScreen ("StoreScreenUIItemsManager");
					break;
				case "SettingsBtn":
					_ScreenManager.LoadScreen ("SettingsScreenUiItemsManager");
					break;
				case "AchievementsBtn":
					break;
				case "LeaderBoardBtn":
					break;
				case "PowerUpBtn":
					_ScreenManager.LoadScreen ("UpgradesScreenUIItemsManager");
					break;
				case "CoinBtn":
					_ScreenManager.LoadScreen ("StoreScreenUIItemsManager");
					break;
				case "AchievementBtn1":
					// A skip needs the slot to be active and 300 coins; an active slot without
					// enough coins opens the store, and a tap on a completed slot does nothing.
					if((_AchievementStatus[0] == AchievementStatus.eActive) && DeductAmount(300))
					{
						SkipMissions(0);
						_AchievementStatus[0] = AchievementStatus.eCompleted;
						CheckAndUpdateStatus();	
						SetCoinText();
					}
					else if(_AchievementStatus[0] == AchievementStatus.eActive)
					_ScreenManager.LoadScreen ("StoreScreenUIItemsManager");
					
					break;
				case "AchievementBtn2":
					if((_AchievementStatus[1] == AchievementStatus.eActive) && DeductAmount(300))
					{
						SkipMissions(1);
						_AchievementStatus[1] = AchievementStatus.eCompleted;
						CheckAndUpdateStatus ();
						SetCoinText();
					}
					else if(_AchievementStatus[1] == AchievementStatus.eActive)
					_ScreenManager.LoadScreen ("StoreScreenUIItemsManager");
					break;
				case "AchievementBtn3":
					if((_AchievementStatus[2] == AchievementStatus.eActive) && DeductAmount(300))
					{
						SkipMissions(2);
						_AchievementStatus[2] = AchievementStatus.eCompleted;
						CheckAndUpdateStatus();	
						SetCoinText();
					}
					else if(_AchievementStatus[2] == AchievementStatus.eActive)
					_ScreenManager.LoadScreen ("StoreScreenUIItemsManager");
					break;
				default:
					break;
			}
		}
	}
	
	
	#endregion

	#region [game specific functions]
	private void SetCoinText()
	{
		int iCurrCoins = 100;
		if(PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			iCurrCoins = PlayerPrefs.GetInt (CommonData._TotalCoins);
		}
		else
		{
			PlayerPrefs.SetInt (CommonData._TotalCoins, iCurrCoins);
		}
		miTotalCoins = iCurrCoins;
		_CoinText.text = string.Empty + iCurrCoins;
	}
	private bool DeductAmount(int pAmount)
	{
		// Works on the cached total from SetCoinText: with 450 coins, 300 is paid and 150 is
		// saved; with 250, it returns false and nothing is charged.
		if(miTotalCoins >= pAmount)
		{
			miTotalCoins-=pAmount;
			PlayerPrefs.SetInt (CommonData._TotalCoins, miTotalCoins);
			return true;
		}
		return false;
	}
	private void SkipMissions(int pMission)
	{
		List<Objective> currObjectives = ObjectiveHandler.Instance.GetObjectives ();
		currObjectives [pMission]._Completed = true;
		// Completing the last objective of the set lets ObjectiveHandler load its next set before
		// SetMission redraws the descriptions.
		if(ObjectiveHandler.Instance.CheckAllObjectivesComplete ())
		{
			ObjectiveHandler.Instance.LoadNextObjectiveSet ();
		}
		SetMission ();
	}
	private void SetMission()
	{
		List<Objective> currObjectives = ObjectiveHandler.Instance.GetObjectives ();
		// Only a set of exactly three fills the slots; any other count shows "COMING SOON ..." and
		// marks every slot complete, which hides all the skip buttons.
		if(currObjectives.Count == 3)
		{
			for(int i=0; i<currObjectives.Count; i++)
			{
				_Missions[i].text = currObjectives[i]._Description;
				if(currObjectives[i]._Completed)
				{
					_AchievementStatus[i]	= AchievementStatus.eCompleted;
				}
			}
		}
		else
		{
			for(int i=0; i<_Missions.Length; i++)
			{
				_Missions[i].text = "COMING SOON ...";
				_AchievementStatus[i]	= AchievementStatus.eCompleted;
			}
			SkipButtonsEnabler();
		}
	}
	private void SetMultiplierPlayerPrefs()
	{
		PlayerPrefs.SetInt ("MultiplierCount", miMultiplierCount);
	}
	private void GetMultiplierPlayerPrefs()
	{
		// The first visit stores 1, so the multiplier starts at 1X.
		if (!PlayerPrefs.HasKey ("MultiplierCount"))
		{
			miMultiplierCount = 1;
			SetMultiplierPlayerPrefs();
		}
		miMultiplierCount = PlayerPrefs.GetInt ("MultiplierCount");
	}
	private void CheckAndUpdateStatus()
	{
		for(int i=0; i<_AchievementStatus.Length; i++)
		{
			if(_AchievementStatus[i] == AchievementStatus.eCompleted)
				miCompletedAchievement++;
		}
		// With all slots complete and a three-objective set active, the multiplier rises by one
		// and every slot reopens; without such a set, the completed slots stay as they are.
		if(miCompletedAchievement >= 3 && ObjectiveHandler.Instance.GetObjectives ().Count == 3)
		{
			miMultiplierCount ++;
			SetMultiplierText();
			SetMultiplierPlayerPrefs();
			for(int i=0; i<_AchievementStatus.Length; i++)
			{
				_AchievementStatus[i]	= AchievementStatus.eActive;
			}
		}
		// Reset so the next call counts from zero.
		miCompletedAchievement = 0;
		SkipButtonsEnabler ();
		CheckAndDisplayReward ();
	}
	private void CheckAndDisplayReward()
	{
		// Shows the multiplier the next full set gives, e.g. X3 when the current one is 2; above
		// 10 the text is left unchanged.
		if(miMultiplierCount <= 10)
		_RewardText.text = "X" + (miMultiplierCount+1);
	}
	private void SkipButtonsEnabler()
	{
		for(int i=0; i<_AchievementStatus.Length; i++)
		{
			// Slot i pairs _AchievementStatus[i] with _SkipButtonArr[i] and _TickImageObj[i], so
			// both arrays must be at least as long as _AchievementStatus.
			if(_AchievementStatus[i] == AchievementStatus.eCompleted)
			{
				_SkipButtonArr[i].gameObject.SetActive (false);
				_TickImageObj[i].SetActive (true);
			}
			else
			{
				_SkipButtonArr[i].gameObject.SetActive (true);
				_TickImageObj[i].SetActive (false);
			}
		}
	}
	private void SetMultiplierText()
	{
		MissionMultiplierText.text = "MULTIPLIER : " + miMultiplierCount + "X";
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

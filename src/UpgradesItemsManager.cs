/*
 * Runs the upgrade shop. It sells levels for four upgrades, and stock of head starts and wings at
 * 100 coins each. Upgrade levels live in UpgradeManager.Instance._Upgrade: OnEnable reads them
 * from PlayerPrefs and OnDisable saves them back. Coin totals and stock counts are written to
 * PlayerPrefs on each purchase. miTotalCoins caches the balance used for price checks and colors,
 * and a purchase the player cannot afford opens the store screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UpgradesItemsManager : ItemsManager {
	
	/// <summary>
	/// One entry per upgrade slot, matched by index with UpgradeManager._Upgrade. Slots 0 to 3 get
	/// level images and prices, while slots 4 and up only get a price color.
	/// </summary>
	public UpgradeValuesClass[] _UpgradeValueClasses;

	private int miTotalCoins;
	public Text _CoinText;
	public Text _HeadStartCountsText;
	public Text _HeadStartRemainigText;
	public Text _WingsCountText;
	public Text _WingsRemainingText;

	/// <summary>
	/// Levels must load before CheckForInteracteble. SetCoinText runs before it because the price
	/// colors compare against miTotalCoins.
	/// </summary>
	public override void OnEnable(){
		base.OnEnable ();

		GetPlayerPrefValues ();

		SetCoinText ();
		CheckForInteracteble ();
		SetWingsText ();
		SetHeadStartText ();
	}

	public override void Close(){
		base.Close ();
	}
	
	public override void OnDisable(){
		base.OnDisable ();

		// Saves the upgrade levels when the screen closes.
		SetPlayerPrefValues ();
	}

	public override void EnableUIInteractions(){
		base.EnableUIInteractions ();

		Debug.Log ("Entry Completed");
	}

	public override void DisableUIInteractions(){
		base.DisableUIInteractions ();
	}

	public override void OnBackButtonPressed(){
		base.OnBackButtonPressed ();

		_ScreenManager.LoadScreen ("MainMenuUIItemsManager");
	}

	/// <summary>
	/// Acts only when Settled. Buttons 0 to 3 map to upgrade slots. TreasureButton and WingsButton
	/// buy head-start and wings stock rather than levels. LeaderBoardBtn matches but takes no
	/// action.
	/// </summary>
	public override void OnSelectedEvent( GameObject pObject ){
		if (State == eUI_ITEMS_MANAGER_STATE.Settled) {
			base.OnSelectedEvent ( pObject );
			string lsButtonName = pObject.name;
			if (lsButtonName == "SettingsBtn") {
				_ScreenManager.LoadScreen ("SettingsScreenUiItemsManager");
			} else if (lsButtonName == "AchievementsBtn") {
				DisableUIInteractions();
				_ScreenManager.LoadScreen ("MissionsScreenUIItemsManager");
			} else if (lsButtonName == "LeaderBoardBtn") {
			} else if (lsButtonName == "CoinBtn") {
				_ScreenManager.LoadScreen("StoreScreenUIItemsManager");
			} else if (lsButtonName == "CoinNoBtn") {
				_ScreenManager.LoadScreen("StoreScreenUIItemsManager");
			}
			else if(lsButtonName == "WatchVideoBtn"){
				// Grants 20 coins and refreshes the price colors.
				Addcoins(20);
			}
			else if(lsButtonName == "2XButton"){
				OnUpgradeButtonClick(0);
			}
			else if(lsButtonName == "ButterflyButton"){
				OnUpgradeButtonClick(1);
			}
			else if(lsButtonName == "InvisibleButton"){
				OnUpgradeButtonClick(2);
			}
			else if(lsButtonName == "ShoesButton"){
				OnUpgradeButtonClick(3);
			}
			else if(lsButtonName == "TreasureButton"){
				IncreaseHeadStartCount();
			}
			else if(lsButtonName == "WingsButton"){
				IncreaseWingsCount();
			}
			else if( lsButtonName == "BackBtn" ){
				_ScreenManager.LoadScreen("MainMenuUIItemsManager");
			}
		}
	}

	/// <summary>
	/// Seeds and saves a total of 100 when no total exists, then caches the shown value in
	/// miTotalCoins.
	/// </summary>
	private void SetCoinText(){
		int liTotalCoinsToShow = 100;
		if( PlayerPrefs.HasKey(CommonData._TotalCoins) ){
			liTotalCoinsToShow = PlayerPrefs.GetInt(CommonData._TotalCoins);
		}
		else{
			PlayerPrefs.SetInt(CommonData._TotalCoins, liTotalCoinsToShow);
		}
		miTotalCoins = liTotalCoinsToShow;
		_CoinText.text = string.Empty + liTotalCoinsToShow;
	}

	private void GetPlayerPrefValues(){
		// GetInt returns 0 for missing keys, so a new player starts every slot at level 0.
		UpgradeManager.Instance._Upgrade [0].UpGradeLevel = PlayerPrefs.GetInt ("2X");
		UpgradeManager.Instance._Upgrade [1].UpGradeLevel = PlayerPrefs.GetInt ("Butterfly");
		UpgradeManager.Instance._Upgrade [2].UpGradeLevel = PlayerPrefs.GetInt ("Invisible");
		UpgradeManager.Instance._Upgrade [3].UpGradeLevel = PlayerPrefs.GetInt ("Shoes");
		UpgradeManager.Instance._Upgrade [4].UpGradeLevel = PlayerPrefs.GetInt ("Treasure");
		UpgradeManager.Instance._Upgrade [5].UpGradeLevel = PlayerPrefs.GetInt ("Wings");
	}

	private void SetPlayerPrefValues(){
		PlayerPrefs.SetInt ("2X", UpgradeManager.Instance._Upgrade [0].UpGradeLevel);
		PlayerPrefs.SetInt ("Butterfly", UpgradeManager.Instance._Upgrade [1].UpGradeLevel);
		PlayerPrefs.SetInt ("Invisible", UpgradeManager.Instance._Upgrade [2].UpGradeLevel);
		PlayerPrefs.SetInt ("Shoes", UpgradeManager.Instance._Upgrade [3].UpGradeLevel);
		PlayerPrefs.SetInt ("Treasure", UpgradeManager.Instance._Upgrade [4].UpGradeLevel);
		PlayerPrefs.SetInt ("Wings", UpgradeManager.Instance._Upgrade [5].UpGradeLevel);
	}

	/// <summary>
	/// Costs 100 coins: a balance of 150 becomes 50 and the saved head-start count rises by 1.
	/// Below 100, the store screen opens.
	/// </summary>
	private void IncreaseHeadStartCount(){
		if (miTotalCoins - 100 >= 0) {
			miTotalCoins	-=	100;
			PlayerPrefs.SetInt(CommonData._TotalCoins, miTotalCoins);
			int liHeadStartCount = PlayerPrefs.GetInt(CommonData._HeadStartCount);
			liHeadStartCount ++;
			PlayerPrefs.SetInt(CommonData._HeadStartCount, liHeadStartCount);
			SetHeadStartText();
			SetCoinText();
		}
		else{
			_ScreenManager.LoadScreen("StoreScreenUIItemsManager");
		}
	}

	/// <summary>
	/// Without a saved total the starting balance is 100, so a first reward of 20 gives 120.
	/// </summary>
	private void Addcoins(int pCoins){
		int liTotalCoinsAdded	=	100;
		
		if( PlayerPrefs.HasKey(CommonData._TotalCoins) ){
			liTotalCoinsAdded = PlayerPrefs.GetInt(CommonData._TotalCoins);
			PlayerPrefs.SetInt(CommonData._TotalCoins, liTotalCoinsAdded + pCoins);
		}
		else{
			PlayerPrefs.SetInt(CommonData._TotalCoins, liTotalCoinsAdded + pCoins);
		}
		miTotalCoins = liTotalCoinsAdded + pCoins;
		_CoinText.text = string.Empty + (liTotalCoinsAdded + pCoins);
		CheckForInteracteble ();
	}

	/// <summary>
	/// Works like IncreaseHeadStartCount, but adds to the wings count.
	/// </summary>
	private void IncreaseWingsCount(){
		if (miTotalCoins - 100 >= 0) {
			miTotalCoins	-=	100;
			PlayerPrefs.SetInt(CommonData._TotalCoins, miTotalCoins);
			int liWingsCount = PlayerPrefs.GetInt(CommonData._WingsCount);
			liWingsCount ++;
			PlayerPrefs.SetInt(CommonData._WingsCount, liWingsCount);
			SetWingsText();
			SetCoinText();
		}
		else{
			_ScreenManager.LoadScreen("StoreScreenUIItemsManager");
		}
	}

	private void SetWingsText(){
		int liWingsCount = PlayerPrefs.GetInt(CommonData._WingsCount);
		_WingsCountText.text = string.Empty + liWingsCount;

		_WingsRemainingText.text = "available magic wings : " + liWingsCount;
	}

	private void SetHeadStartText(){
		int liHeadStartCount = PlayerPrefs.GetInt(CommonData._HeadStartCount);
		_HeadStartCountsText.text = string.Empty + liHeadStartCount;
		
		_HeadStartRemainigText.text = "available magic wings : " + liHeadStartCount;
	}

	/// <summary>
	/// Redraws every slot in _UpgradeValueClasses and hides each button whose level has reached
	/// _MaxUpgradeLvl.
	/// </summary>
	private void CheckForInteracteble(){
		for (int i= 0; i < _UpgradeValueClasses.Length; i++) {
			EnableUpgradeImages(i, UpgradeManager.Instance._Upgrade[i].UpGradeLevel);
			if (UpgradeManager.Instance._Upgrade[i].UpGradeLevel >= UpgradeManager.Instance._MaxUpgradeLvl) {
				_UpgradeValueClasses[i].UpgradableItemButton.gameObject.SetActive(false);
				_UpgradeValueClasses[i].UpgradableItemButton.interactable = false;
			}
		}
	}

	private void OnEnableDisplay(){
	}

	/// <summary>
	/// The price is Values[current level]; at level 2 it costs Values[2]. Paying saves the coins,
	/// raises the level and redraws the slot. A player who cannot afford it is sent to the store,
	/// and a slot already at max has its button hidden.
	/// </summary>
	private void OnUpgradeButtonClick(int pButtonNumber){
		if (UpgradeManager.Instance._Upgrade [pButtonNumber].UpGradeLevel < UpgradeManager.Instance._MaxUpgradeLvl) {
			if(	(miTotalCoins - (UpgradeManager.Instance._Upgrade [pButtonNumber].Values [UpgradeManager.Instance._Upgrade [pButtonNumber].UpGradeLevel]))	>= 0	){
				miTotalCoins	-=	UpgradeManager.Instance._Upgrade [pButtonNumber].Values [UpgradeManager.Instance._Upgrade [pButtonNumber].UpGradeLevel];
				PlayerPrefs.SetInt(CommonData._TotalCoins, miTotalCoins);
				// Re-reads the total just saved, so miTotalCoins and the text match.
				SetCoinText();
				UpgradeManager.Instance._Upgrade [pButtonNumber].UpGradeLevel ++;
				EnableUpgradeImages(pButtonNumber, UpgradeManager.Instance._Upgrade[pButtonNumber].UpGradeLevel);
				if( UpgradeManager.Instance._Upgrade[pButtonNumber].UpGradeLevel >= UpgradeManager.Instance._MaxUpgradeLvl ){
					_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.gameObject.SetActive(false);
					_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.interactable = false;
				}
				CheckForInteracteble();
			}
			else{
				_ScreenManager.LoadScreen("StoreScreenUIItemsManager");
			}
		} else {
			_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.gameObject.SetActive(false);
			_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.interactable = false;
		}
	}

	/// <summary>
	/// For slots 0 to 3, images below pLevel are shown and the rest are hidden. The loop rewrites
	/// the price for each i up to pLevel, so the last write wins: with pLevel 2 and a max of 5,
	/// images 0 and 1 show and the text is Values[2]. When pLevel equals the max, the text ends at
	/// Values[max-1]. Other slots compare only against Values[0].
	/// </summary>
	private void EnableUpgradeImages( int pButtonNumber , int pLevel ){
		if (pButtonNumber < 4) {
			for (int i = 0; i < UpgradeManager.Instance._MaxUpgradeLvl; i++) {
				if (i <= pLevel) {
					if (i == pLevel) {
						_UpgradeValueClasses [pButtonNumber].UpgradeImages [i].gameObject.SetActive (false);
					} else {
						_UpgradeValueClasses [pButtonNumber].UpgradeImages [i].gameObject.SetActive (true);
					}
					
					_UpgradeValueClasses [pButtonNumber].UpgradableItemButtonText.text = UpgradeManager.Instance._Upgrade [pButtonNumber].Values [i].ToString () + string.Empty;
					if (miTotalCoins < UpgradeManager.Instance._Upgrade [pButtonNumber].Values [i]) {
						_UpgradeValueClasses [pButtonNumber].UpgradableItemButtonText.color = Color.red;
					} else {
						_UpgradeValueClasses [pButtonNumber].UpgradableItemButtonText.color = Color.white;
					}
				} else {
					_UpgradeValueClasses [pButtonNumber].UpgradeImages [i].gameObject.SetActive (false);
				}
			}
		}
		else{
			if (miTotalCoins < UpgradeManager.Instance._Upgrade [pButtonNumber].Values [0]) {
				_UpgradeValueClasses [pButtonNumber].UpgradableItemButtonText.color = Color.red;
			} else {
				_UpgradeValueClasses [pButtonNumber].UpgradableItemButtonText.color = Color.white;
			}
		}
	}

	public override void OnEntryAnimationCompleted(){
		base.OnEntryAnimationCompleted ();
	}

	public override void OnExitAnimationCompleted(){
		base.OnExitAnimationCompleted ();
	}
}


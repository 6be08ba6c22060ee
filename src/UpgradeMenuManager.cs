/*
 * Drives the upgrade shop screen. Upgrade levels live in UpgradeManager.Instance._Upgrade and are
 * mirrored to six PlayerPrefs keys: loaded on enable and saved on disable. Coins are cached in
 * miTotalCoins by SetCoinText. Button clicks are routed by object name. Indexes 0–3 are levelled
 * upgrades whose price is Values[level]. Head starts and wings are bought at fixed prices from
 * InGameConditions. A successful purchase writes the new totals, refreshes the rows and hands over
 * to the PurchaseSuccessPopUp screen, closing this one. Each row's level images, price text and
 * colour come from EnableUpgradeImages, which compares prices against the cached coin total.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenuManager : GUIItemsManager
{
	/// <summary>
	/// Rows indexed in step with UpgradeManager.Instance._Upgrade; index 0–3 are levelled upgrades,
	/// higher indexes show a single fixed price.
	/// </summary>
	public UpgradeValuesClass[] _UpgradeValueClasses;
	/// <summary>
	/// Cached coin total; purchases subtract from it and write it back, and EnableUpgradeImages
	/// uses it to colour prices.
	/// </summary>
	private int miTotalCoins;

	public Text _CoinText;
	public Text _HeadStartCountsText;
	public Text _HeadStartRemainigText;

	public Text _WingsCountText;
	public Text _WingsRemainingText;

	//============updates available==================//
	public GameObject _UpdatesAvailableObj;
	public Text _UpdatesAvailableText;
	public GameObject _WatchVideo;
	public ParticleSystem _CoinEffect;
	/// <summary>
	/// Count returned by UpgradeManager.UpgradeAvailable, shown on the badge when above zero.
	/// </summary>
	private int miAvailableUpdates;

	[SerializeField]
	private GameObject _DownPanel;

	public GameObject _LeaderBoardAndroid;
	public GameObject _LeaderBoardIOS;

	/// <summary>
	/// Order matters: levels are loaded first, then SetCoinText fills miTotalCoins, then
	/// CheckForInteracteble, which needs both to pick images and price colours. Both scene branches
	/// record the same previous page and hide the down panel.
	/// </summary>
	public void OnEnable()
	{
		if(CommonData._MenuScene)
		{
			PlayerPrefs.SetString("PreviousPageLoaded","UpgradesScreenUIItemsManager");
			Debug.Log("...........From Menu Scene.......");
			_DownPanel.SetActive(false);
		}
		else
		{
			PlayerPrefs.SetString("PreviousPageLoaded","UpgradesScreenUIItemsManager");
			Debug.Log("...........From Game Play Scene.......");
			_DownPanel.SetActive(false);
		}

		_LeaderBoardIOS.SetActive(false);
		_LeaderBoardAndroid.SetActive(false);

		GetPlayerPrefValues();

		SetCoinText();

		CheckForInteracteble();

		SetWingsText();

		SetHeadStartText();

	}

	/// <summary>
	/// Turns on background full-screen ads and starts the entry animation, which calls
	/// OnEntryAnimationCompleted to animate the watch-video object.
	/// </summary>
	private void Start()
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		this.BeginEntry(this.OnEntryAnimationCompleted);
	}

	private void OnDisable()
	{
		SetPlayerPrefValues();
	}

	public void EnableUIInteractions()
	{

	}

	public void DisableUIInteractions()
	{

	}

	/// <summary>
	/// From the menu scene it returns to the main menu and records that page; otherwise it goes to
	/// the game-over screen. Either way this screen is then closed and destroyed.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		Debug.Log("......On Back Button Pressed.....");
		if(CommonData._MenuScene)
		{
			PlayerPrefs.SetString("PreviousPageLoaded","MainMenuUIItemsManager");
			_ScreenManager.LoadGUIItemManager("MainMenuUIItemsManager");
		}
		else
		{
			_ScreenManager.LoadGUIItemManager("GameOverUIItemsManager");
		}
		_ScreenManager.CloseGUIItemManager(this.name);
		this.Close();
	}

	/// <summary>
	/// Clicks are dropped while the screen is animating. The four upgrade buttons map to _Upgrade
	/// indexes 0–3.
	/// </summary>
	public override void OnSelectedEvent(GUIItem pObject)
	{
		Debug.Log("SelectedEvent On Upgrade : " + pObject);
		if(this.IsAnimating == true)
			return;

		CSoundManager.Instance.SFXPlayer.Play("Button_Click");
		switch(pObject.name)
		{
			case "SettingsBtn":
				this._ScreenManager.CloseGUIItemManager(this.name);
				this._ScreenManager.LoadGUIItemManager("SettingsScreenUiItemsManager");
				this.Close();
				break;

			case "AchievementsBtn":
				DisableUIInteractions();

				this._ScreenManager.CloseGUIItemManager(this.name);
				this._ScreenManager.LoadGUIItemManager("MissionsScreenUIItemsManager");
				this.Close();
				break;

				case "LeaderBoardBtn":
				break;

			case "LeaderBoardBtnIOS":
				break;

			case "CoinBtn":
				LoadStore();
				break;

			case "CoinNoBtn":
				LoadStore();
				break;

			case "InfoBtn":
				CSoundManager.Instance.SFXPlayer.Play("Button_Click");
				_ScreenManager.CloseGUIItemManager(this.name);
				_ScreenManager.LoadGUIItemManager("CreditsScreenUIItemsManager");
				Close();
				break;

			case"WatchVideoBtn":
				break;

			case "2XButton":
				OnUpgradeButtonClick(0);
				break;

			case "ButterflyButton":
				OnUpgradeButtonClick(1);
				break;

			case "InvisibleButton":
				OnUpgradeButtonClick(2);
				break;

			case"ShoesButton":
				OnUpgradeButtonClick(3);
				break;

			case "TreasureButton":
				IncreaseHeadStartCount();
				break;

			case"WingsButton":
				IncreaseWingsCount();
				break;

			case"BackBtn":
				OnBackButtonPressed();
				break;

		}//switch
	}

	/// <summary>
	/// With no stored total, 100 is written and used. Totals above 999999 shrink the coin text to
	/// 0.32 scale.
	/// </summary>
	private void SetCoinText()
	{
		int lCoins = 100;
		if(PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
		}
		else
		{
			PlayerPrefs.SetInt(CommonData._TotalCoins,lCoins);
		}
		miTotalCoins = lCoins;
		_CoinText.text = string.Empty + lCoins;

		miAvailableUpdates = UpgradeManager.Instance.UpgradeAvailable();
		if(miAvailableUpdates > 0)
		{
			_UpdatesAvailableObj.SetActive(true);
			_UpdatesAvailableText.text = miAvailableUpdates.ToString();
		}
		else
		{
			_UpdatesAvailableObj.SetActive(false);
		}


		if(lCoins > 999999)
		{
			_CoinText.transform.localScale = Vector3.one * 0.32f;
		}

	}

	/// <summary>
	/// Index-to-key mapping is 2X, Butterfly, Invisible, Shoes, Treasure, Wings; a missing key
	/// yields level 0. SetPlayerPrefValues writes back with the same mapping.
	/// </summary>
	private void GetPlayerPrefValues()
	{
		UpgradeManager.Instance._Upgrade[0].UpGradeLevel = PlayerPrefs.GetInt("2X");
		UpgradeManager.Instance._Upgrade[1].UpGradeLevel = PlayerPrefs.GetInt("Butterfly");
		UpgradeManager.Instance._Upgrade[2].UpGradeLevel = PlayerPrefs.GetInt("Invisible");
		UpgradeManager.Instance._Upgrade[3].UpGradeLevel = PlayerPrefs.GetInt("Shoes");
		UpgradeManager.Instance._Upgrade[4].UpGradeLevel = PlayerPrefs.GetInt("Treasure");
		UpgradeManager.Instance._Upgrade[5].UpGradeLevel = PlayerPrefs.GetInt("Wings");
	}

	private void SetPlayerPrefValues()
	{
		PlayerPrefs.SetInt("2X",UpgradeManager.Instance._Upgrade[0].UpGradeLevel);
		PlayerPrefs.SetInt("Butterfly",UpgradeManager.Instance._Upgrade[1].UpGradeLevel);
		PlayerPrefs.SetInt("Invisible",UpgradeManager.Instance._Upgrade[2].UpGradeLevel);
		PlayerPrefs.SetInt("Shoes",UpgradeManager.Instance._Upgrade[3].UpGradeLevel);
		PlayerPrefs.SetInt("Treasure",UpgradeManager.Instance._Upgrade[4].UpGradeLevel);
		PlayerPrefs.SetInt("Wings",UpgradeManager.Instance._Upgrade[5].UpGradeLevel);
	}

	/// <summary>
	/// Buys only if coins cover _CoinsForHeadStart; reaching exactly zero is allowed. Coins and the
	/// count are saved before the texts refresh and the success screen opens, and LoadStore is
	/// called otherwise.
	/// </summary>
	private void IncreaseHeadStartCount()
	{
		if((miTotalCoins - InGameConditions.Instance._CoinsForHeadStart) >= 0)
		{
			miTotalCoins -= InGameConditions.Instance._CoinsForHeadStart;
			PlayerPrefs.SetInt(CommonData._TotalCoins,miTotalCoins);
			int liHeadStartCount = PlayerPrefs.GetInt(CommonData._HeadStartCount);
			liHeadStartCount += 1;
			PlayerPrefs.SetInt(CommonData._HeadStartCount,liHeadStartCount);

			SetHeadStartText();

			SetCoinText();

			LoadSuccess();
		}
		else
		{
			LoadStore();
		}
	}

	/// <summary>
	/// Same 100-coin base as SetCoinText when no total is stored, but it leaves miTotalCoins
	/// unchanged.
	/// </summary>
	private void Addcoins(int pCoins)
	{
		int lCoins = 100;
		if(PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
			PlayerPrefs.SetInt(CommonData._TotalCoins,lCoins+pCoins);
		}
		else
		{
			PlayerPrefs.SetInt(CommonData._TotalCoins,lCoins+pCoins);
		}
		_CoinText.text = string.Empty + (lCoins+pCoins); 
	}

	/// <summary>
	/// Same flow as IncreaseHeadStartCount, priced by _CoinsForWings.
	/// </summary>
	private void IncreaseWingsCount()
	{
		if((miTotalCoins - InGameConditions.Instance._CoinsForWings) >= 0)
		{
			miTotalCoins -= InGameConditions.Instance._CoinsForWings ;
			PlayerPrefs.SetInt(CommonData._TotalCoins,miTotalCoins);
			int liWingsCount = PlayerPrefs.GetInt(CommonData._WingsCount);
			liWingsCount += 1;
			PlayerPrefs.SetInt(CommonData._WingsCount,liWingsCount);

			SetWingsText();

			SetCoinText();

			LoadSuccess();
		}
		else
		{
			LoadStore();
		}
	}

	private void SetWingsText()
	{
		int liWingsCount = PlayerPrefs.GetInt(CommonData._WingsCount);
		_WingsCountText.text = string.Empty + liWingsCount;
		_WingsRemainingText.text = "available magic wings : "+liWingsCount;
	}

	private void SetHeadStartText()
	{
		int liHeadStart = PlayerPrefs.GetInt(CommonData._HeadStartCount);
		_HeadStartCountsText.text = string.Empty + liHeadStart;
		_HeadStartRemainigText.text = "available Head Start : "+liHeadStart;
	}

	/// <summary>
	/// Redraws every row, then marks a row "Maxed" and disables its button once the level reaches
	/// _MaxUpgradeLvl. EnableUpgradeImages alone only does this when the level is above the
	/// maximum.
	/// </summary>
	private void CheckForInteracteble()
	{
		for(int liCount = 0; liCount < _UpgradeValueClasses.Length; liCount++)
		{
			EnableUpgradeImages(liCount,UpgradeManager.Instance._Upgrade[liCount].UpGradeLevel);
			if(UpgradeManager.Instance._Upgrade[liCount].UpGradeLevel >= UpgradeManager.Instance._MaxUpgradeLvl)
			{
				_UpgradeValueClasses[liCount].UpgradableItemButton.transform.Find("Image").gameObject.SetActive(false);
				_UpgradeValueClasses[liCount].UpgradableItemButtonText.text = ("Maxed");
				_UpgradeValueClasses[liCount].UpgradableItemButton.interactable = false;
			}
		}
	}

	private void OnEnableDisplay()
	{
	}

	/// <summary>
	/// The price is Values[current level]. For example, at level 2 with Values[2] = 500 and 600
	/// coins, 100 coins remain and the level becomes 3. The spend is reported to ObjectiveHandler
	/// under Spend_Coins before the row is redrawn.
	/// </summary>
	private void OnUpgradeButtonClick(int pButtonNumber)
	{
		if(UpgradeManager.Instance._Upgrade[pButtonNumber].UpGradeLevel < UpgradeManager.Instance._MaxUpgradeLvl)
		{
			if((miTotalCoins - UpgradeManager.Instance._Upgrade[pButtonNumber].Values[UpgradeManager.Instance._Upgrade[pButtonNumber].UpGradeLevel]) >= 0)
			{
				int lispendCount = UpgradeManager.Instance._Upgrade[pButtonNumber].Values[UpgradeManager.Instance._Upgrade[pButtonNumber].UpGradeLevel];
				miTotalCoins -= lispendCount;
				ObjectiveHandler.Instance.OnObjectiveUpdate("" + eObjectiveType.Spend_Coins, lispendCount);
				PlayerPrefs.SetInt(CommonData._TotalCoins,miTotalCoins);

				SetCoinText();
				UpgradeManager.Instance._Upgrade[pButtonNumber].UpGradeLevel++;

				EnableUpgradeImages(pButtonNumber,UpgradeManager.Instance._Upgrade[pButtonNumber].UpGradeLevel);
				if(UpgradeManager.Instance._Upgrade[pButtonNumber].UpGradeLevel >= UpgradeManager.Instance._MaxUpgradeLvl)
				{
					_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.transform.Find("Image").gameObject.SetActive(false);
					_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.text = ("Maxed");
					_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.interactable = false;
				}

				// Redraws all rows so other rows' price colours reflect the reduced coin total.
				CheckForInteracteble();

				CheckForUpgradeAllAchievements();

				LoadSuccess();
			}
			else
			{
				LoadStore();
			}
		}
		else
		{
			// Reached when the row is already at max level; it is only re-marked as Maxed.
			_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.transform.Find("Image").gameObject.SetActive(false);
			_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.text = ("Maxed");
			_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.interactable = false;
		}
	}

	/// <summary>
	/// Counts only indexes 0–3. The stored "UpgradeAllPowerupsToMax" flag makes the achievement
	/// report happen once.
	/// </summary>
	private void CheckForUpgradeAllAchievements()
	{
		if(PlayerPrefs.GetInt("UpgradeAllPowerupsToMax") == 1)
			return;

		int liMaxedUpgrades = 0;
		for(int liCount = 0; liCount < 4; liCount++)
		{
			if(UpgradeManager.Instance._Upgrade[liCount].UpGradeLevel >= UpgradeManager.Instance._MaxUpgradeLvl)
			{
				liMaxedUpgrades++;
			}
		}
		if(liMaxedUpgrades >= 4)
		{
			PlayerPrefs.SetInt("UpgradeAllPowerupsToMax",1);
			CAchievementHandler.Instance.OnAchievementUpdate("Upgrade_max",4);
		}
	}

	private void LoadStore()
	{
			
	}

	/// <summary>
	/// Saves this screen's name under CommonData._ScreenToLoad, then closes this screen and opens
	/// PurchaseSuccessPopUp.
	/// </summary>
	private void LoadSuccess()
	{
		PlayerPrefs.SetString(CommonData._ScreenToLoad,this.name);
		_ScreenManager.CloseGUIItemManager(this.name);
		_ScreenManager.LoadGUIItemManager("PurchaseSuccessPopUp");
		Close();
	}

	/// <summary>
	/// For indexes below 4, images below the level are shown, and the image at the level and all
	/// above it are hidden. The text ends as the price of the last index up to the level. For
	/// example, with max 5 and level 2, images 0–1 are on, 2–4 are off, and the text shows
	/// Values[2], red when coins fall short. Higher indexes always show Values[0].
	/// </summary>
	private void EnableUpgradeImages(int pButtonNumber,int pLevel)
	{
		// for non coin counter
		if(pButtonNumber < 4)
		{
			for(int liCounter = 0; liCounter < UpgradeManager.Instance._MaxUpgradeLvl; liCounter ++)
			{
				if(liCounter <= pLevel)
				{
					if(liCounter == pLevel)
					{
						_UpgradeValueClasses[pButtonNumber].UpgradeImages[liCounter].gameObject.SetActive(false);
					}
					else
					{
						_UpgradeValueClasses[pButtonNumber].UpgradeImages[liCounter].gameObject.SetActive(true);
					}
					_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.text = string.Empty + UpgradeManager.Instance._Upgrade[pButtonNumber].Values[liCounter];
					if( miTotalCoins < UpgradeManager.Instance._Upgrade[pButtonNumber].Values[liCounter])
					{
						_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.color = Color.red;
					}
					else
					{
						_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.color = Color.white;
					}
				}
				else
				{
					_UpgradeValueClasses[pButtonNumber].UpgradeImages[liCounter].gameObject.SetActive(false);

				}
			}
			if(pLevel > UpgradeManager.Instance._MaxUpgradeLvl)
			{
				_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.transform.Find("Image").gameObject.SetActive(false);
				_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.text = ("Maxed");
				_UpgradeValueClasses[pButtonNumber].UpgradableItemButton.interactable = false;
			}
		}
		else
		{
			_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.text = string.Empty + UpgradeManager.Instance._Upgrade[pButtonNumber].Values[0];
			if( miTotalCoins < UpgradeManager.Instance._Upgrade[pButtonNumber].Values[0])
			{
				_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.color = Color.red;
			}
			else
			{
				_UpgradeValueClasses[pButtonNumber].UpgradableItemButtonText.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Callback passed to BeginEntry in Start.
	/// </summary>
	public void OnEntryAnimationCompleted()
	{
		_WatchVideo.GetComponent<AnimationWithCurves>().Animate();
	}

	public void OnExitAnimationCompleted()
	{
		Close();
	}

	private void Close()
	{
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Only a successful Show_Video_Ads result with id "1" plays the coin effect and adds
	/// _CoinsForVideoAd coins; every other combination only logs.
	/// </summary>
	private void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType,string requestedId,string receivedStatus)
	{
		Debug.Log("ShowVideoAds().....Data Received..."+receivedStatus);
		switch(reqType)
		{
			case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
				if(receivedStatus == "true")
				{
					switch(requestedId)
					{
						case "1":
							_CoinEffect.Play();
							Addcoins(InGameConditions.Instance._CoinsForVideoAd);
							break;
					}
				}
				break;

			default:
				Debug.Log("ShowVideoAds()....Invalid received Data");
				break;

		}//switch
	}

	/// <summary>
	/// Successful consumable and non-consumable results with ids "1" or "2" are only logged, and id
	/// "3" does nothing.
	/// </summary>
	private void InAppPurchase(eEXTERNAL_REQ_TYPE reqType,string requestedId,string receivedStatus)
	{
		Debug.Log("InAppPurchase().....Data Received..."+receivedStatus);
		switch(reqType)
		{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
				if(receivedStatus == "true")
				{
					switch(requestedId)
					{
						case "1":
							Debug.Log("InAppConsumable: Request 1 completed");
							break;
						case "2":
							Debug.Log("InAppConsumable: Request 2 completed");
							break;
						case "3":
							break;
					}
				}
				break;

			case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
				if(receivedStatus == "true")
				{
					switch(requestedId)
					{
						case "1":
							Debug.Log("InAppNonConsumable: Request 1 completed");
							break;
						case "2":
							Debug.Log("InAppNonConsumable: Request 1 completed");
							break;
						case "3":
							break;
					}
				}
				break;

			default:
				Debug.Log("InAppPurchase()....Invalid received Data");
				break;

		}//switch
	}


}

/// <summary>
/// One shop row's UI: its purchase button, the button's price text and one image per upgrade level,
/// indexed by level.
/// </summary>
[System.Serializable]
public class UpgradeValuesClass
{
	public Button UpgradableItemButton;
	public Text UpgradableItemButtonText;
	public Image[] UpgradeImages;
}

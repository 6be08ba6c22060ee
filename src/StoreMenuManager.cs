/*
 * Runs the coin store screen: the balance, six coin packs with their prices, a rewarded-video
 * button, and links to other menu screens. On enable and start, the object named
 * StoreScreenUIItemsManager refreshes its widgets from PlayerPrefs, UpgradeManager and
 * InGameConditions. OnSelectedEvent routes button presses by object name. Navigation buttons close
 * this manager through _ScreenManager, load the next one and destroy this object. Pack and video
 * buttons send requests through ExternalInterfaceHandler, whose callbacks credit coins through
 * Addcoins to the total stored under CommonData._TotalCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreMenuManager : GUIItemsManager
{
	public Text	_CoinText ;
	public Text[]	_TitleText ;
	public Text[]	_DollerText ;
    public GameObject _DownPanel;
    public GameObject _UpdatesAvailableObj;
    public Text _UpdatesAvailableText;
    public GameObject _WatchVideo; 
    public ParticleSystem _CoinEffect;
    /// <summary>
    /// Upgrade count from UpgradeManager, refreshed on each enable in the menu scene; the badge
    /// shows only when it is above zero.
    /// </summary>
    int miAvailableUpdates = 0;

	public GameObject 	_LeaderBoardAndroid ;
	public GameObject 	_LeaderBoardIOS ;


	public void OnEnable() 
	{
		// Only the object with this exact name touches the store widgets, so other objects using
		// this script skip the setup.
		if (gameObject.name == "StoreScreenUIItemsManager")
		{
			_LeaderBoardIOS.SetActive (false);
			_LeaderBoardAndroid.SetActive (false);

            // The bottom panel and upgrade badge appear only in the menu scene; outside it the
            // panel is hidden.
            if (CommonData._MenuScene)
            {
                miAvailableUpdates = UpgradeManager.Instance.UpgradeAvailable();
                if (miAvailableUpdates > 0)
                {
                    _UpdatesAvailableObj.SetActive(true);
                    _UpdatesAvailableText.text = miAvailableUpdates.ToString();
                }
                else
                {
                    _UpdatesAvailableObj.SetActive(false);
                }
                _DownPanel.SetActive(true);
            }
            else
            {
                _DownPanel.SetActive(false);
            }
			SetCoinText(); 
        }
	} 
	

	void Start() 
	{
		// Background full-screen ads are switched to Activate each time the store starts.
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        BeginEntry(OnEntryAnimationCompleted);
		SetCoinText();

		if(gameObject.name == "StoreScreenUIItemsManager")
		{
			// Pack data is indexed from 1, matching purchase ids "1" to "6". For example, i = 0
			// shows InappValues[1] and InappString[1]. Both InGameConditions arrays need at least
			// _TitleText.Length + 1 entries, and _DollerText needs as many entries as _TitleText.
			for(int i = 0; i < _TitleText.Length; i++)
			{
				Debug.Log("i"+i);
				_TitleText[i].text  = InGameConditions.Instance.InappValues[i+1] + " Coins";
				_DollerText[i].text = InGameConditions.Instance.InappString[(i+1)]+ "";
			}
		}
	}

	public void OnDisable() 
	{
		
	}
	
	public void EnableUIInteractions() 
	{
		

	}
	
	public void DisableUIInteractions() 
	{
	

	}
	
	/// <summary>
	/// Restores normal time scale and the power-up panel, then consumes the stored previous page.
	/// In the menu scene, an empty page or game over goes to the main menu. Elsewhere, gameplay
	/// resumes and an empty page or game over reloads the game-over screen. Every path ends by
	/// closing and destroying this store.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		Time.timeScale = 1.0f;
		if(GamePlayItemsManager.Instance != null)
		{
			GamePlayItemsManager.Instance._PowerUpPanel.SetActive (true);
		}

		string lPreviousPage = PlayerPrefs.GetString( "PreviousPageLoaded" );
		Debug.Log("Previous Page : "+lPreviousPage);
		PlayerPrefs.SetString("PreviousPageLoaded",null);
		
		if(lPreviousPage!=null)
		{
            if (CommonData._MenuScene)
            {
                Debug.Log("if Part");
                if (lPreviousPage == string.Empty || lPreviousPage == "GameOverUIItemsManager")
                {
                    _ScreenManager.LoadGUIItemManager("MainMenuUIItemsManager");
                }
                else
                {
                    _ScreenManager.LoadGUIItemManager(lPreviousPage);
                }
            }
            else
            {
                Debug.Log("Else Part");
                if (lPreviousPage == "GamePlayUIItemsManager")
                {
                    // Gameplay is resumed in place rather than loaded as a new manager.
                    GamePlayVariables._GamePlayItemsManager.Resume();
                }
                else if (lPreviousPage == string.Empty || lPreviousPage == "GameOverUIItemsManager")
                {
                    _ScreenManager.LoadGUIItemManager("GameOverUIItemsManager");
                }
                else
                {
                    _ScreenManager.LoadGUIItemManager(lPreviousPage);
                }
            }
			
		}
		else
		{
			_ScreenManager.LoadGUIItemManager("MainMenuUIItemsManager");
		}
		
		_ScreenManager.CloseGUIItemManager (name);
		Close ();
	}
	
	public override void OnSelectedEvent (GUIItem pObject)
	{
		// Presses during an entry or exit animation are ignored.
		if (IsAnimating)
			return;
		
		CSoundManager.Instance.SFXPlayer.Play ("Button_Click"); 
		string selectedItemName = pObject.name;
		
		// Cases match the pressed GUIItem's object name, so renaming a button in the scene changes
		// its routing; names with no case are only logged.
		switch( selectedItemName )
		{
		case "BackBtn":
			OnBackButtonPressed();
			break;
			
			case "FreeCoinsBtn" :
			break ;
			
			case "WatchVideoBtn":
			break ;
			
			case "InfoBtn" :
			// The click sound plays a second time here, on top of the one above.
			CSoundManager.Instance.SFXPlayer.Play ("Button_Click"); 
			// Navigation order: unregister this manager, load the target screen, then destroy this
			// object.
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager("CreditsScreenUIItemsManager"); 
			Close ();
			break ;
			
			case "CoinNoBtn" :
			break ;
			
			case "SettingsBtn" :
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager("SettingsScreenUiItemsManager"); 
			Close ();
			break ;
			
			case "AchievementsBtn" :  
			DisableUIInteractions();
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager("MissionsScreenUIItemsManager"); 
			Close ();
			break ;
			
			case "LeaderBoardBtn" :
			break ;

			case "LeaderBoardBtnIOS":

				break;
			
			case "PowerUpBtn" :
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager("UpgradesScreenUIItemsManager"); 
			Close ();
			break ;
			
			// The id sent comes back in InAppPurchase and picks the InappValues index to credit;
			// here "1".
			case "100Button" :
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", InAppPurchase);
			break ;
			
			case "200Button" :
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", InAppPurchase);
			break ;
			
			case "300Button" :
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", InAppPurchase);
			break ;
			
			case "400Button" :
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4", InAppPurchase);
			break ;
			
			case "500Button" :
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "5", InAppPurchase);
			break ;
			
			case "600Button" :
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "6", InAppPurchase);
			break ;
			
			default:
			Debug.Log(pObject.name + "not found");
			break;
		} 
	}
	
	void SetCoinText()
	{
		// A missing total is written as 100, so the first store visit seeds the balance.
		int lCoins = 100 ;
		
		if( PlayerPrefs.HasKey( CommonData._TotalCoins) )
		{
			lCoins = PlayerPrefs.GetInt( CommonData._TotalCoins ) ;
		}
		else
			PlayerPrefs.SetInt( CommonData._TotalCoins, lCoins) ;
		
		_CoinText.text = string.Empty+lCoins;
	}
	
	public void FreeVideoBtn()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1", ShowVideoAds);
	}
	
	/// <summary>
	/// Adds pCoins to the stored total and treats a missing key as 100. For example, with no key,
	/// pCoins = 50 stores and shows 150. Totals above 999999 shrink the label to 0.32 scale so the
	/// digits fit.
	/// </summary>
	void Addcoins(int pCoins)
	{
		int lCoins = 100 ;
		
		if( PlayerPrefs.HasKey( CommonData._TotalCoins) )
		{
			lCoins = PlayerPrefs.GetInt( CommonData._TotalCoins ) ;
			PlayerPrefs.SetInt(CommonData._TotalCoins , lCoins+pCoins) ;
		}
		else
			PlayerPrefs.SetInt(CommonData._TotalCoins , lCoins+pCoins) ;
		
		_CoinText.text = string.Empty+(lCoins+pCoins);
		
		if((lCoins+pCoins)>999999)
			_CoinText.transform.localScale = Vector3.one*0.32f;
	}
	
	/// <summary>
	/// Consumes the ScreenToLoad key, deleting it so it acts once. It then closes this manager and
	/// either resumes gameplay or loads the named screen before destroying this object.
	/// </summary>
	void SetScreenFromPrefs()
	{
		if( PlayerPrefs.HasKey(CommonData._ScreenToLoad) )
		{
			string lScreenName = PlayerPrefs.GetString(CommonData._ScreenToLoad) ;
			PlayerPrefs.DeleteKey(CommonData._ScreenToLoad);
			_ScreenManager.CloseGUIItemManager (name);
			
			if(lScreenName == "GamePlayUIItemsManager")
			{
				GamePlayVariables._GamePlayItemsManager.Resume();
			}
			else
				_ScreenManager.LoadGUIItemManager(lScreenName); 
			
			Close ();
		}
	}
	
	
	/// <summary>
	/// Passed to BeginEntry in Start; starts the watch-video object's curve animation on the store
	/// screen.
	/// </summary>
	public void OnEntryAnimationCompleted() 
	{
		if(gameObject.name == "StoreScreenUIItemsManager")
		{
			_WatchVideo.GetComponent<AnimationWithCurves>().Animate();
		}
	}
	
	public void OnExitAnimationCompleted() 
	{
		
		Close ();
	}
	
	void Close() 
	{
		Destroy (gameObject);
	}
	
	
	//Ad Interface Delegates ============================================================
	void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Debug.Log("ShowVideoAds().....Data Received..."+receivedStatus);
		if(reqType == eEXTERNAL_REQ_TYPE.Show_Video_Ads)
		{
			if(receivedStatus == "true")
			{
				switch (requestedId)
				{
				case "1":
					_CoinEffect.Play();
					Addcoins(InGameConditions.Instance._CoinsForVideoAd);
					break;
				}
			}
		}
		else
			Debug.Log("ShowVideoAds()....Invalid received Data");
	}
	
	/// <summary>
	/// Callback for the pack buttons. A consumable with status "true" and id n credits
	/// InappValues[n] coins. Non-consumable results only log, and other request types log as
	/// invalid.
	/// </summary>
	void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Debug.Log("InAppPurchase().....Data Received..."+receivedStatus);
		switch (reqType) 
		{
		case eEXTERNAL_REQ_TYPE.InAppConsumable:
			if(receivedStatus == "true")
			{
				switch (requestedId) 
				{
				case "1":
					Debug.Log(InGameConditions.Instance.InappValues[1]);
					Addcoins(InGameConditions.Instance.InappValues[1]);
					break;
				case "2":
					Addcoins(InGameConditions.Instance.InappValues[2]);
					break;
				case "3":
					Addcoins(InGameConditions.Instance.InappValues[3]);
					break;
				case "4":
					Addcoins(InGameConditions.Instance.InappValues[4]);
					break;
				case "5":
					Addcoins(InGameConditions.Instance.InappValues[5]);
					break;
				case "6":
					Addcoins(InGameConditions.Instance.InappValues[6]);
					break;
				}
			}
			break;
		case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
			if(receivedStatus == "true")
			{
				switch (requestedId) 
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
		default :
			Debug.Log("InAppPurchase()....Invalid received Data");
			break;
		}
	}
	
}

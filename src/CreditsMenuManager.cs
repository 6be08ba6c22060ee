/*
 * Shows the player's saved coin total and the number of available upgrades, and sends button taps
 * to other menu screens. Every navigation does the same three steps: close this manager by its
 * GameObject name through the shared screen manager, load the target manager by name, then destroy
 * this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsMenuManager : GUIItemsManager {
	
	public GameObject _LeaderBoardAndroid;
	public GameObject _LeaderBoardIOS;
	public GameObject _UpdatesAvailableObj;
	
	public Text _CoinText;
	public Text _UpdatesAvailableText;
	
	#region BASE_FUNCTIONS

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key. OnEnable runs before Start and seeds the
	/// total with 100 when it is missing, so this read normally shows the same stored value.
	/// </summary>
	void Start() {
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		
		int lcurCoinCount = PlayerPrefs.GetInt( CommonData._TotalCoins );
        _CoinText.text = string.Empty + lcurCoinCount;
        // The text scale is only ever reduced, never restored. Once the total passes 999999, this
        // object keeps the 0.32 scale until it is destroyed.
        if (lcurCoinCount > 999999)
        {
            this._CoinText.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);
        }
	}

	/// <summary>
	/// Both leaderboard objects are hidden on every enable, and nothing in this class turns them
	/// back on.
	/// </summary>
	public void	OnEnable() {
        _LeaderBoardIOS.SetActive(false);
        _LeaderBoardAndroid.SetActive(false);
        SetCoinText();
    }

	public void EnableUIInteractions() {
	}

	public void DisableUIInteractions() {
	}
	#endregion

	#region OVERRIDE_FUNCTIONS

	public override void OnBackButtonPressed() {
		_ScreenManager.CloseGUIItemManager(gameObject.name );
        _ScreenManager.LoadGUIItemManager("MainMenuUIItemsManager");

		Close();
	}
	
	public override void OnSelectedEvent( GUIItem pObject ) {
	
		// While IsAnimating is set, a tap is dropped before the click sound or any navigation
		// happens.
		if (IsAnimating) {
			return;
		}
		
		CSoundManager.Instance.SFXPlayer.Play ("Button_Click");

		base.OnSelectedEvent( pObject );
		// Buttons are matched by GameObject name, so these strings must match the scene objects
		// exactly. Any other name only writes a log line.
		switch ( pObject.name ) {
		case "BackBtn"	:
			OnBackButtonPressed();
		break;
		
		case "AchievementsBtn"	:
				DisableUIInteractions();
			_ScreenManager.CloseGUIItemManager(gameObject.name );
			_ScreenManager.LoadGUIItemManager("MissionsScreenUIItemsManager");
			
			Close();
		break;
		
		case "SettingsBtn":
			_ScreenManager.CloseGUIItemManager(gameObject.name );
			_ScreenManager.LoadGUIItemManager("SettingsScreenUiItemsManager");
			
			Close();
		break;
		
		// The leaderboard taps play the click sound and run the base handling, then stop.
		case "LeaderBoardBtn":
		break;
			
		case "LeaderBoardBtnIOS":
			break;
		case "PowerUpBtn":
			_ScreenManager.CloseGUIItemManager(gameObject.name );
			_ScreenManager.LoadGUIItemManager("UpgradesScreenUIItemsManager");
			
			Close();	
		break;
		
		default			:
			Debug.Log( pObject.name + "not found" );
		break;
		}
	}

	#endregion

	#region CALLBACK_FUNCTIONS

	public void OnEntryAnimationCompleted() {
    }

	public void OnExitAnimationCompleted() {
		Close();
	}
	#endregion

	#region LOCAL_FUNCTIONS

	void Close() {
		Destroy( this.gameObject );
	}

	void SetCoinText() {
		// When no total has been saved yet, 100 is both shown and stored, so a first launch starts
		// with 100 coins.
		int lcurCoinCount = 100;
		
		if( PlayerPrefs.HasKey( CommonData._TotalCoins )) {
			lcurCoinCount = PlayerPrefs.GetInt( CommonData._TotalCoins);
		}else {
			PlayerPrefs.SetInt( CommonData._TotalCoins, lcurCoinCount  );
		}
		
		this._CoinText.text = string.Empty + lcurCoinCount;
		
		// The upgrade badge appears only for a positive count, and that count is shown as its
		// text.
		int amountOfUpgrades = UpgradeManager.Instance.UpgradeAvailable();
		if (amountOfUpgrades > 0) {
			this._UpdatesAvailableObj.SetActive(true);
			this._UpdatesAvailableText.text = amountOfUpgrades.ToString();
		}else {
			this._UpdatesAvailableObj.SetActive(false);
		}

		if (lcurCoinCount > 999999) 
        {
            this._CoinText.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);
        }
	}

	#endregion
}

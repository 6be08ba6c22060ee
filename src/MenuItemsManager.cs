/*
 * Drives the main menu. On enable it seeds default counts, shows the coin total, reads the
 * selected index from "CharacterSelected" and that character's tries from "RemainingTries" plus
 * the index, then shows Play or the video button to match. Update watches for mouse release to
 * pick up a new selection and for Enter as a play shortcut. Starting play hides the other
 * characters, runs the chosen one's animation and fills a loading bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class MenuItemsManager : ItemsManager {

	public CharacterScrolling  _CharacterScrolling;
	public HorizontalScrollSnap _ScrollSnap;
	public GameObject		 _LoadingImage;
	public Slider             _LoadingSlider;
	public CanvasGroup        _ScrollCanvas;
	/// <summary>
	/// Set when play starts and never cleared in this class, so from then on OnSelectedEvent and
	/// the Enter shortcut do nothing.
	/// </summary>
	private bool              mbPlayPressed;
	private bool              mbCanSlide;
	private int               miRemainingTries;
	private GameObject mCharacterObj;
	[SerializeField]
	private GirlMainMenu _Character;
	public  Button            PlayButton;
	public  Button            VideoPlayButton;
	public  Text              _RemainingTriesText;
	public  GameObject        _NumberOfTriesBoard;
	private int               miHighlightedCharacterNumber;
	private int               miPreviousCharacterNumber;
	private int               miAvailableUpdates;

	public		   Text       _CoinText;
	public		   GameObject _UpdatesAvailableObj;
	public		   GameObject _FreeSpinAvailableObj;
	public		   Text       _UpdatesAvailableText;
	public		   Text       _FreeSpinAvailableText;
	/// <summary>
	/// Static, so the flag is shared by every instance and stays false for the rest of the session
	/// after the first Start.
	/// </summary>
	private static bool       _FirstAuthenticationRequest = true;
	
	#region [override funcs]
	public override void OnEnable ()
	{
		base.OnEnable ();
			InitialiseWingAndHeadStartCount ();
			SetCoinText ();
			GetHighLightedCharacterNumber();
			GetRemainingTriesCount();
			// Recording the current index as the previous one keeps WhetherCharacterChanged from
			// redrawing until the saved selection actually changes.
			miPreviousCharacterNumber = miHighlightedCharacterNumber;
			SwitchImages();
			SetRemainingTriesText();
		// Check for number of upgrates available
		miAvailableUpdates = UpgradeManager.Instance.UpgradeAvailable ();
		// A count of zero still passes, so the badge shows "0"; only a negative result hides it.
		if(miAvailableUpdates >= 0)
		{
			_UpdatesAvailableObj.SetActive (true);
			_UpdatesAvailableText.text = miAvailableUpdates.ToString ();	
		}
		else
		{
			_UpdatesAvailableObj.SetActive (false);
		}
	}

	private void Start()
	{
		SetScreenFromPrefs ();	
		if (_FirstAuthenticationRequest) 
		{
			_FirstAuthenticationRequest = false;
		}
		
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
		Application.Quit ();
	}
	public override void OnSelectedEvent (GameObject pObject)
	{
		if(State == eUI_ITEMS_MANAGER_STATE.Settled)
		{
			base.OnSelectedEvent (pObject);
			if(!mbPlayPressed)
			{
				switch (pObject.name) {
				case "PlayBtn":
					if(!mbPlayPressed)
					{
						mbPlayPressed = true;
						_ScrollCanvas.blocksRaycasts = false;
						DisableOtherCharacters ();
						DisableInputs ();
						// A try is spent only when the count is above zero, so a zero count is
						// never taken below zero here.
						if(miRemainingTries > 0)
						DeductACount();
					}
					break;
				case "BonusPlayBtn":
					// With tries left, this starts play without spending one; with none, it
					// refills the selected character to 5, saves, and redraws so Play reappears.
					if(miRemainingTries > 0)
					{
						Debug.Log("Here");
						mbPlayPressed = true;
						DisableOtherCharacters ();
						DisableInputs ();
					}
					else
					{
						miRemainingTries = 5;
						SetRemainingTriesCount();
						SetRemainingTriesText();
						SwitchImages();
					}
					break;
				case "WatchVideoBtn":
					Addcoins(20);
					break;
				case "FreeCoinsBtn":
					_ScreenManager.LoadScreen ("FreeSpinUIItemsMangaer");
					break;
				case "CoinNoBtn":
					_ScreenManager.LoadScreen ("StoreScreenUIItemsManager");
					break;
				case "SettingsBtn":
					_ScreenManager.LoadScreen ("SettingsScreenUiItemsManager");
					break;
				case "AchievementsBtn":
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
				case "Character0":
					// Each character button moves the scroll snap to the page with the same index,
					// pages 0 to 3.
					_ScrollSnap.GoTotargetPage (0); 
					break;
				case "Character1":
					_ScrollSnap.GoTotargetPage (1);
					break;
				case "Character2":
					_ScrollSnap.GoTotargetPage (2);
					break;
				case "Character3":
					_ScrollSnap.GoTotargetPage (3);
					break;
				default:
					Debug.Log	 (pObject.name + "not found");
					break;
				}
			}
		}
	}
	#endregion

	#region [game specific function]
	private void Update()
	{
		// Enter starts play like PlayBtn and also stores the tutorial flag as 1, but it skips the
		// Settled check, spends no try and leaves the scroll canvas raycasts on.
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter))
		{
			Debug.Log("Enter pressed");
			if(!mbPlayPressed)
			{
				PlayerPrefs.SetInt (CommonData._Tutorial, 1);
				Debug.Log("Here");
				mbPlayPressed = true;
				DisableOtherCharacters ();
				DisableInputs ();
			}

		}
		WhetherCharacterChanged ();
	}
	private void InitialiseWingAndHeadStartCount()
	{
		// Each count is seeded with 10 only when its key is absent, so saved counts are kept.
		if(!PlayerPrefs.HasKey(CommonData._WingsCount))
			PlayerPrefs.SetInt (CommonData._WingsCount, 10);
		if(!PlayerPrefs.HasKey(CommonData._HeadStartCount))
			PlayerPrefs.SetInt (CommonData._HeadStartCount, 10);
	}
	private void GetHighLightedCharacterNumber()
	{
		miHighlightedCharacterNumber = PlayerPrefs.GetInt ("CharacterSelected");
	}
	private void GetRemainingTriesCount()
	{
		miRemainingTries = PlayerPrefs.GetInt ("RemainingTries" + miHighlightedCharacterNumber);
	}
	private void SetRemainingTriesCount()
	{
		PlayerPrefs.SetInt ("RemainingTries" + miHighlightedCharacterNumber, miRemainingTries);
	}
	private void SetRemainingTriesText()
	{
		// The text comes from the saved value, which also overwrites miRemainingTries, so callers
		// must save a new count first, as DeductACount does.
		GetRemainingTriesCount ();
		_RemainingTriesText.text = miRemainingTries + " RUNS";
	}
	private void WhetherCharacterChanged()
	{
		if(Input.GetMouseButtonUp(0))
		{
			miHighlightedCharacterNumber = PlayerPrefs.GetInt ("CharacterSelected");
			if(miHighlightedCharacterNumber != miPreviousCharacterNumber)
			{
				miPreviousCharacterNumber = miHighlightedCharacterNumber;
				SwitchImages();
			}
		}

	}
	private void SwitchImages()
	{
		// The saved selection indexes Character directly, so it must be a valid index into that
		// array.
		mCharacterObj = _CharacterScrolling.Character [miHighlightedCharacterNumber];
		_Character = mCharacterObj.GetComponentInChildren<GirlMainMenu> ();
        _Character._NumberOfTriesLeft = PlayerPrefs.GetInt("RemainingTries" + miHighlightedCharacterNumber);
		// Unlocked characters hide the tries board and get Play; locked ones get Play while tries
		// remain and the video button at zero.
		if(_Character._CharacterStatus == CharacterLockStatus.eUnLocked)
		{
			PlayButton.gameObject.SetActive (true);
			VideoPlayButton.gameObject.SetActive (false);
			_NumberOfTriesBoard.SetActive (false);
		}
		else
		{
			miRemainingTries = _Character._NumberOfTriesLeft;
			_NumberOfTriesBoard.SetActive (true);
			if(miRemainingTries > 0)
			{
				PlayButton.gameObject.SetActive (true);
				VideoPlayButton.gameObject.SetActive (false);
			}
			else
			{
				PlayButton.gameObject.SetActive (false);
				VideoPlayButton.gameObject.SetActive (true);
			}
			SetRemainingTriesText();
		}
	}
	private void DeductACount()
	{
		// Decrement, save, then redraw: the redraw rereads PlayerPrefs, so redrawing before saving
		// would show the old count.
		miRemainingTries--;
		SetRemainingTriesCount ();
		SetRemainingTriesText ();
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

	#region [custom functions]
	void DisableInputs()
	{
		GetComponent<CanvasGroup> ().interactable = false;
	}
	void DisableOtherCharacters ()
	{
		// Reads the selection from PlayerPrefs rather than the cached field, so it follows the
		// latest saved choice.
		int iCharacterSelected = PlayerPrefs.GetInt ("CharacterSelected");
		for (int i = 0; i < _CharacterScrolling.Character.Length; i++)
		{
			if(i == iCharacterSelected)
			{
				_CharacterScrolling.Character[i].SetActive(true);
				GameObject Character = _CharacterScrolling.Character[i];
				_Character = Character.GetComponentInChildren<GirlMainMenu>();
				// The loading coroutine starts before BeginAnimation but waits 3 seconds before
				// showing the loading image.
				this.StartCoroutine("DisplayLoadingImage");
				_Character.BeginAnimation();
			}
			else
			_CharacterScrolling.Character[i].SetActive(false);
			
		}
		
	}
	IEnumerator  DisplayLoadingImage()
	{
		yield return new WaitForSeconds(3f);
		_LoadingImage.gameObject.SetActive(true);
		mbCanSlide = true;
		if(mbCanSlide)
		{
			// 100 steps of at least 0.01 seconds each; the value i/50f runs from 0 at the first
			// step to 1.98 at the last, passing 1 at i = 50.
			for(int i=0; i<100; i++)
			{
				yield return new WaitForSeconds(0.01f);
				_LoadingSlider.value=i/50f;
			}
		}
		
	}
	private void SetCoinText()
	{
		int iCoins = 100;
		if(PlayerPrefs.HasKey(CommonData._TotalCoins))
			iCoins = PlayerPrefs.GetInt (CommonData._TotalCoins);
		else
			PlayerPrefs.SetInt (CommonData._TotalCoins, iCoins);
		_CoinText.text = string.Empty + iCoins;
	}
	private void Addcoins(int pCoins)
	{
		// A missing coin key counts as 100 before the reward is added, so 20 coins on a fresh
		// install saves and shows 120.
		int iCoins = 100;
		if(PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			iCoins = PlayerPrefs.GetInt (CommonData._TotalCoins);
			PlayerPrefs.SetInt (CommonData._TotalCoins, iCoins + pCoins);	
		}
		else
		PlayerPrefs.SetInt (CommonData._TotalCoins, iCoins + pCoins);
		_CoinText.text = string.Empty + (iCoins + pCoins);
	}

	private void SetScreenFromPrefs()
		{
			// The key is deleted before the load, so a stored screen redirect fires only once.
			if(PlayerPrefs.HasKey(CommonData._ScreenToLoad))
			{
				string sScreenToLoad = PlayerPrefs.GetString(CommonData._ScreenToLoad);
				PlayerPrefs.DeleteKey(CommonData._ScreenToLoad);
				_ScreenManager.LoadScreen (sScreenToLoad);
			}
		}
	#endregion

	
}

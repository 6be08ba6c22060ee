/*
 * Drives the main menu screen: on enable it seeds and reads PlayerPrefs values (coins, wing and
 * head start counts, free spins, per-character remaining tries and the selected character) and
 * shows them, and each frame it watches for Enter, Escape, mouse release and mouse drag. Button
 * presses arrive through OnSelectedEvent, which either opens another screen manager and destroys
 * this one, or starts play for the character whose index is stored under "CharacterSelected".
 * Starting play hides the other characters, blocks input and runs a timed loading bar.
 * SwitchImages must run after miHighlightedCharacterNumber changes, so that the play or video
 * button matches that character's lock status and tries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenuManager : GUIItemsManager
{
	public CharacterScrolling _CharacterScrolling;
	public ScrollSnap _ScrollSnap;
	public GameObject _LoadingImage;
	public Slider _LoadingSlider;
	public CanvasGroup _ScrollCanvas;
	/// <summary>
	/// Set once play starts. It gates button handling, Enter, Escape and the flower trail, and
	/// nothing in this class clears it.
	/// </summary>
	bool mbPlayPressed = false;
	bool mbCanSlide=false;
	/// <summary>
	/// Tries for the highlighted character, mirrored in PlayerPrefs under "RemainingTries" plus the
	/// character index, e.g. "RemainingTries2".
	/// </summary>
	int miRemainingTries = 0;
	private GameObject mCharacterObj;
	[SerializeField]
	private GirlMainMenu _Character; 

	static bool _FirstAuthenticationRequest = true;

	public Button PlayButton;
	public Button VideoPlayButton;

	public Text _RemainingTriesText1;
	public Text _RemainingTriesText2;
	public Text _RemainingTriesText3;

	public GameObject _NumberOfTriesBoard;

	private int miHighlightedCharacterNumber = 0;
	/// <summary>
	/// Index for which SwitchImages last ran. WhetherCharacterChanged compares against it, so the
	/// images are not refreshed on every mouse release.
	/// </summary>
	private int miPreviousCharacterNumber;
	private int miAvailableUpdates;
	private int miNumberofSpinsLeft;

	public Text _CoinText;
	public GameObject _UpdatesAvailableObj;
	public GameObject _FreeSpinAvailableObj;
	public Text _UpdatesAvailableText;
	public Text _FreeSpinAvailableText;
	public ParticleSystem _FlowerFall;
	public ParticleSystem _FlowerFallHeavy1;
	public ParticleSystem _FlowerFallHeavy2;
	public ParticleSystem _CoinEffect;
    public AnimationWithCurves_UI _TitleAnim;

	public GameObject _LeaderBoardAndroid;
	public GameObject _LeaderBoardIOS;


	public void OnEnable()
	{
		_LeaderBoardIOS.SetActive(false);
		_LeaderBoardAndroid.SetActive(false);

		CommonData._MenuScene = true;

		InitialiseWingAndHeadStartCount();
		SetCoinText();
		GetHighLightedCharacterNumber();
		GetRemainingTriesCount();
		miPreviousCharacterNumber = miHighlightedCharacterNumber;

		SwitchImages();

		SetRemainingTriesText ();

		// On first run the key is absent, so one free spin is granted and stored. Afterwards the
		// stored count is shown, and the badge is hidden when the count is zero.
		if (PlayerPrefs.HasKey ("NumberOfSpins")) {
			miNumberofSpinsLeft = PlayerPrefs.GetInt ("NumberOfSpins");
			if (miNumberofSpinsLeft > 0) {
				_FreeSpinAvailableObj.SetActive (true);
				_FreeSpinAvailableText.text = miNumberofSpinsLeft.ToString ();
			} else {
				_FreeSpinAvailableObj.SetActive(false);
			}
		} else {
			miNumberofSpinsLeft = 1;
			PlayerPrefs.SetInt ("NumberOfSpins", miNumberofSpinsLeft);
			_FreeSpinAvailableObj.SetActive (true);
			_FreeSpinAvailableText.text = miNumberofSpinsLeft.ToString ();

		}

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
	}

    void Start()
	{

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;

		// OnEntryAnimationCompleted is passed as the callback for the inherited entry animation;
		// its body here is empty.
		BeginEntry(OnEntryAnimationCompleted);

		CSoundManager.Instance.MusicPlayer.Play("BG_Music");
		Invoke("PlaySound", 1f);
	}

	public void EnableUIInteractions()
	{
		
	}

	public void DisableUIInteractions()
	{
		
	}

	void PlaySound()
	{
	}

    public override void OnBackButtonPressed()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
	}

	public override void OnSelectedEvent(GUIItem pObject)
	{
		// Input is ignored while the inherited animation flag is set, and once play has been
		// pressed no button is handled at all.
		if (IsAnimating == true)
		{
			return;
		}

		if (mbPlayPressed == false)
		{
			CSoundManager.Instance.SFXPlayer.Play("Button_Click");

			switch (pObject.name)
			{
				    case "PlayBtn":
					if (mbPlayPressed == false)
					{
						mbPlayPressed = true;
						_ScrollCanvas.blocksRaycasts = false;
						DisableOtherCharacters();
						DisableInputs();
						CSoundManager.Instance.SFXPlayer.Play("Button_Click");

						// Tries are deducted only when positive, so this path never drives the
						// stored count below zero.
						if (miRemainingTries > 0)
						{
							DeductACount();
						}



					}
					break;

				case "BonusPlayBtn":
					CSoundManager.Instance.SFXPlayer.Play("Button_Click");
					// With tries left, the bonus button starts play like PlayBtn but deducts
					// nothing. With none, it tries to buy tries for _CoinsForUsingCharacter coins
					// and does nothing when the balance is short.
					if (miRemainingTries > 0)
					{
						mbPlayPressed = true;
						DisableOtherCharacters();
						DisableInputs();
					}
					else //Using Coins
					{

						int lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
						if (lCoins >= InGameConditions.Instance._CoinsForUsingCharacter)
						{
							
							lCoins -= InGameConditions.Instance._CoinsForUsingCharacter;
							PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins);
							SetCoinText();

							// Five tries are stored for the highlighted character. SwitchImages
							// then swaps the video button back to the play button, because the
							// count is now positive.
							miRemainingTries = 5;
							SetRemainingTriesCount();

							SetRemainingTriesText();
							SwitchImages();
						}
					}
					break;

				case "WatchVideoBtn":
					CSoundManager.Instance.SFXPlayer.Play("Button_Click");
					// The request id "1" comes back to ShowVideoAds, where it selects the coin
					// reward.
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1", ShowVideoAds);
					break;

				case "FreeCoinsBtn":
					CSoundManager.Instance.SFXPlayer.Play("Button_Click");
					// Screen changes follow one order: unregister this manager by name, load the
					// target manager, then destroy this object.
					_ScreenManager.CloseGUIItemManager(name);
					_ScreenManager.LoadGUIItemManager("FreeSpinUIItemsMangaer");
					Close();
					break;

				case "CoinNoBtn":
					break;

				case "SettingsBtn":
					CSoundManager.Instance.SFXPlayer.Play("Button_Click");
					_ScreenManager.CloseGUIItemManager(name);
					_ScreenManager.LoadGUIItemManager("SettingsScreenUiItemsManager");
					Close();
					break;

				case "AchievementsBtn":
					CSoundManager.Instance.SFXPlayer.Play("Button_Click");
					DisableUIInteractions();
					_ScreenManager.CloseGUIItemManager(name);
					_ScreenManager.LoadGUIItemManager("MissionsScreenUIItemsManager");
					Close();
					break;

				case "LeaderBoardBtn":
					CSoundManager.Instance.SFXPlayer.Play("Button_Click");
					break;

				case "LeaderBoardBtnIOS":
					break;

				case "PowerUpBtn":
					CSoundManager.Instance.SFXPlayer.Play("Button_Click");
					_ScreenManager.CloseGUIItemManager(name);
					_ScreenManager.LoadGUIItemManager("UpgradesScreenUIItemsManager");
					Close();
					break;

				case "InfoBtn":
					CSoundManager.Instance.SFXPlayer.Play("Button_Click");
					_ScreenManager.CloseGUIItemManager(name);
					_ScreenManager.LoadGUIItemManager("CreditsScreenUIItemsManager");
					Close();
					break;

				case "CoinBtn":
					break;

				case "Character0":
					// Character buttons only move the scroll snap to that page. The selection
					// itself is read back from PlayerPrefs in WhetherCharacterChanged.
					_ScrollSnap.GoTotargetPage(0);
					break;

				case "Character1":
					_ScrollSnap.GoTotargetPage(1);
					break;

				case "Character2":
					_ScrollSnap.GoTotargetPage(2);
					break;

				case "Character3":
					_ScrollSnap.GoTotargetPage(3);
					break;

                case "TitleAnimBtn":
                _FlowerFallHeavy1.Play();
                _FlowerFallHeavy2.Play();
                _TitleAnim.Animate();
                break;

				default:
					Debug.Log(pObject.name+"not found");
					break;
			}

		}
	}

	// Update is called once per frame
	void Update()
	{

		// Enter starts play for the stored selection and sets the tutorial pref to 1. Unlike
		// PlayBtn, it deducts no tries.
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			if (mbPlayPressed == false)
			{
				PlayerPrefs.SetInt(CommonData._Tutorial, 1);
				mbPlayPressed = true;
				DisableOtherCharacters();
				DisableInputs();
			}
		}

		// Escape asks the platform layer to quit, but only while play has not started.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (mbPlayPressed == false)
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
				Debug.Log("called----");
			}

		}

		WhetherCharacterChanged();

		//Flower Fall
		if (Input.GetMouseButton(0) && mbPlayPressed == false)
		{
			// Mouse pixels are shifted so that the screen centre becomes the origin, e.g. on
			// 1920x1080 a press at (1000, 600) gives local (40, 60); z is kept.
			_FlowerFall.transform.localPosition = new Vector3((Input.mousePosition.x - (Screen.width / 2f)), (Input.mousePosition.y - (Screen.height / 2f)), _FlowerFall.transform.localPosition.z);
			_FlowerFall.Emit(1);
		}
	}

	void InitialiseWingAndHeadStartCount()
	{
		// Wing and head start counts are seeded at 10 only when absent, so existing counts are
		// never reset.
		if (!PlayerPrefs.HasKey(CommonData._WingsCount))
		{
			PlayerPrefs.SetInt(CommonData._WingsCount, 10);
		}

		if (!PlayerPrefs.HasKey(CommonData._HeadStartCount))
		{
			PlayerPrefs.SetInt(CommonData._HeadStartCount, 10);
		}
	}

	void GetHighLightedCharacterNumber()
	{
		miHighlightedCharacterNumber = PlayerPrefs.GetInt("CharacterSelected");
		// The tries board turns 270 degrees about z per character index, e.g. index 2 gives 540,
		// which looks the same as 180.
		_NumberOfTriesBoard.transform.localEulerAngles = new Vector3(0, 0, miHighlightedCharacterNumber * 270);
	}

	void GetRemainingTriesCount()
	{
		miRemainingTries = PlayerPrefs.GetInt("RemainingTries" + miHighlightedCharacterNumber);
	}

	void SetRemainingTriesCount()
	{
		PlayerPrefs.SetInt("RemainingTries" + miHighlightedCharacterNumber, miRemainingTries);
	}

	void SetRemainingTriesText()
	{
		// Reloads the count from PlayerPrefs first, so the three labels show the stored value
		// rather than an unsaved field value.
		GetRemainingTriesCount();
		_RemainingTriesText1.text = miRemainingTries + " RUNS";
		_RemainingTriesText2.text = miRemainingTries + " RUNS";
		_RemainingTriesText3.text = miRemainingTries + " RUNS";
	}

	void WhetherCharacterChanged()
	{
		// Runs only on the frame the mouse is released, after a drag or tap may have changed the
		// stored selection.
		if (Input.GetMouseButtonUp(0))
		{
			miHighlightedCharacterNumber = PlayerPrefs.GetInt("CharacterSelected");
			if (miHighlightedCharacterNumber != miPreviousCharacterNumber)
			{
				miPreviousCharacterNumber = miHighlightedCharacterNumber;
				SwitchImages();
			}
			_NumberOfTriesBoard.transform.localEulerAngles = new Vector3(0, 0, miHighlightedCharacterNumber * 270);
		}
	}

	void SwitchImages()
	{
		if (_CharacterScrolling == null)
		{
			Debug.Log("Scroll not assigned : " + miHighlightedCharacterNumber);
		}

		mCharacterObj = _CharacterScrolling.Character[miHighlightedCharacterNumber];
		_Character = mCharacterObj.GetComponentInChildren<GirlMainMenu>();
		_Character._NumberOfTriesLeft = PlayerPrefs.GetInt("RemainingTries" + miHighlightedCharacterNumber);
		// Unlocked characters always get the play button and skip the tries text. Locked ones show
		// play only while tries remain, and otherwise show the video button.
		if (_Character._CharacterStatus == CharacterLockStatus.eUnLocked)
		{
			PlayButton.transform.localScale = Vector3.one;
			PlayButton.gameObject.SetActive(true);
			VideoPlayButton.gameObject.SetActive(false);
		}
		else
		{
			miRemainingTries = _Character._NumberOfTriesLeft;
			if (miRemainingTries > 0)
			{
				PlayButton.transform.localScale = Vector3.one;
				PlayButton.gameObject.SetActive(true);
				VideoPlayButton.gameObject.SetActive(false);
			}
			else
			{
				PlayButton.gameObject.SetActive(false);
				VideoPlayButton.transform.localScale = Vector3.one;
				VideoPlayButton.gameObject.SetActive(true);
			}
			SetRemainingTriesText();
		}
	}

	void DeductACount()
	{
		// The count is saved right after the decrement, because SetRemainingTriesText rereads
		// PlayerPrefs and would otherwise show the old value.
		miRemainingTries--;
		SetRemainingTriesCount();
		SetRemainingTriesText();
	}

	public void OnEntryAnimationCompleted()
	{
	}

	public void OnExitAnimationCompleted()
	{
		Close();
	}

	void Close()
	{
		Destroy(gameObject);
	}

	private void DisableInputs()
	{
		GetComponent<CanvasGroup>().interactable=false;
	}

	void DisableOtherCharacters()
	{
		//Activate the Selected Character
		int lSelectedCharacter = PlayerPrefs.GetInt("CharacterSelected");
		// Only the stored selection stays active. For it, the loading coroutine, the character
		// animation and the all-characters check start in that order.
		for (int i = 0; i < _CharacterScrolling.Character.Length; i++)
		{
			if (lSelectedCharacter == i)
			{
				_CharacterScrolling.Character[i].SetActive(true);
				GameObject lCharcObj = _CharacterScrolling.Character[i];
				_Character = lCharcObj.GetComponentInChildren<GirlMainMenu>();
				StartCoroutine("DisplayLoadingImage");
				_Character.BeginAnimation();
				checkforPlaywithAllCharecterAchievement(i);
			}
			else
			{
				_CharacterScrolling.Character[i].SetActive(false);
			}
		}
	}

	private void checkforPlaywithAllCharecterAchievement(int pCharNo)
	{
		// Once the all-characters flag is set, the check returns early, so the achievement update
		// fires at most once.
		if(PlayerPrefs.GetInt("RanWithAllCharacters")==1)
			return;
		
		PlayerPrefs.SetInt("PlayedWithCharecterNo_"+pCharNo,1);
		int lCheck = 0;
		// Counts the per-character flags, e.g. with four characters, after playing 0, 1 and 2 the
		// count is 3; playing 3 makes it 4 and unlocks the achievement.
		for(int i = 0; i < _CharacterScrolling.Character.Length;i++)
		{
			if(PlayerPrefs.GetInt("PlayedWithCharecterNo_"+i)==1)
			{
				lCheck++;
			}
		}

		if(lCheck>=_CharacterScrolling.Character.Length)
		{
			PlayerPrefs.SetInt("RanWithAllCharacters",1);
			Debug.Log("Ran with all the charecters");
			CAchievementHandler.Instance.OnAchievementUpdate("Character",4);
		}
	}

	IEnumerator DisplayLoadingImage()
	{
		// Waits 3 seconds, shows the loading image, then advances the slider in 100 steps, each
		// waiting 0.01 seconds.
		yield return new WaitForSeconds(3);
		_LoadingImage.gameObject.SetActive(true);
		mbCanSlide = true;
		if (mbCanSlide)
		{
			for (int i = 0; i < 100; i++)
			{
				yield return new WaitForSeconds(.01f);
				_LoadingSlider.value = i / 50f;
			}
		}

	}

	void SetCoinText()
	{
		// When no balance is stored, 100 coins are written and shown. Above 999999 the label is
		// scaled to 0.32.
		int lCoins = 100;
		if (PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
		}else{
			PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins);
		}
		_CoinText.text = string.Empty+lCoins;
		if(lCoins>999999){
			_CoinText.transform.localScale = Vector3.one*.32f;
		}
	}

	void Addcoins(int pCoins)
	{
		// With no stored balance the base is 100, e.g. adding 50 then stores and shows 150.
		int lCoins = 100;
		if (PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
			PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins+pCoins);
		}else{
			PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins+pCoins);
		}
		_CoinText.text = string.Empty+(lCoins+pCoins);
	}

	#region External Interface Related
	void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Debug.Log("ShowVideoAds().....Data Received..." + receivedStatus);
		// Only a matching request type with the status string "true" grants a reward. Id "1" adds
		// _CoinsForVideoAd coins with a coin burst that DisableLater hides after 0.5 seconds; id
		// "2" refills five tries.
		if (reqType != eEXTERNAL_REQ_TYPE.Show_Video_Ads)
		{
			Debug.Log("ShowVideoAds()....Invalid received Data");
		}
		else
		{
			if (receivedStatus == "true")
			{
				//Success.....            

				switch (requestedId)
				{
					case "1":						
						_CoinEffect.gameObject.SetActive(true);
						_CoinEffect.Play();
						Invoke("DisableLater",0.50f);
						Addcoins (InGameConditions.Instance._CoinsForVideoAd);
						break;

					case "2":
						miRemainingTries = 5;
						SetRemainingTriesCount();

						SetRemainingTriesText();
						SwitchImages();
						break;
				}
			}


		}
	}

	void DisableLater(){
		_CoinEffect.gameObject.SetActive(false);
	}

	void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		// Successful purchases are only logged per id; no balance or tries change here.
		switch (reqType)
		{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:

				if (receivedStatus == "true")
				{
					//Success.....
					switch (requestedId)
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

				if (receivedStatus == "true")
				{
					//Success.....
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

			default:
				Debug.Log("InAppPurchase()....Invalid received Data");
				break;
		}
	}
	#endregion
}

/*
 * Drives the missions screen: it shows three objectives from ObjectiveHandler, and each one has
 * either a coin-priced skip button or a tick. OnEnable rebuilds the screen from stored state.
 * Objectives fill _AchievementStatus, the "MultiplierCount" preference drives the multiplier and
 * reward labels, and the stored coin total is cached in miTotalCoins. A skip tap deducts coins
 * through DeductAmount, marks the objective complete, then CheckAndUpdateStatus counts completed
 * slots; a full set of three takes the multiplier branch below 10 and otherwise adds 500 coins,
 * and SetMission reloads. Navigation buttons close this manager through _ScreenManager, load
 * another screen, and destroy this object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MissionsMenuManager : GUIItemsManager
{
	/// <summary>
	/// Per-slot mission state. Index i lines up with _Missions, _SkipButtonArr and _TickImageObj,
	/// and with objective i from ObjectiveHandler.
	/// </summary>
	public AchievementStatus[] _AchievementStatus;
	public Text MissionMultiplierText;
	public Text _CoinText;
	public Text _RewardText;
	/// <summary>
	/// Mirrors the "MultiplierCount" preference. Values of 10 or more swap the "X(n+1)" reward text
	/// for the reward image.
	/// </summary>
	int miMultiplierCount = 0;
	int miCompletedAchievement = 0;
	public Button[] _SkipButtonArr;
	public GameObject[] _TickImageObj;
	public Text[] _Missions;
	public Text[] _ValueText;
	public GameObject _RewardImage;
	public GameObject _RewardTextObj;
	public GameObject _UpdatesAvailableObj;
	public Text _UpdatesAvailableText;
	int miAvailableUpdates;

	public GameObject _LeaderBoardAndroid;
	public GameObject _LeaderBoardIOS;

	/// <summary>
	/// Cached coin balance that DeductAmount checks against. SetCoinText refreshes it; until then
	/// it holds 100.
	/// </summary>
	int miTotalCoins = 100;

	public void OnEnable()
	{
		PlayerPrefs.SetString ("PreviousPageLoaded", "MissionsScreenUIItemsManager");
		SetMission();
		GetMultiplierPlayerPrefs ();
		SetMultiplierText();
		// SetCoinText must run before the price loop below, because that loop compares against
		// miTotalCoins, which SetCoinText refreshes.
		SetCoinText();
		CheckAndDisplayReward ();
		miAvailableUpdates = UpgradeManager.Instance.UpgradeAvailable ();
		if (miAvailableUpdates > 0) {
			_UpdatesAvailableObj.SetActive (true);
			_UpdatesAvailableText.text = miAvailableUpdates.ToString ();
		} else {
			_UpdatesAvailableObj.SetActive (false);
		}
		// Every price label shows the skip cost and turns red when the cached balance is below it.
		// For example, a balance of 40 against a cost of 50 turns it red. Nothing here sets the
		// colour back.
		for (int i = 0; i < _ValueText.Length; i++) {
			_ValueText [i].text = InGameConditions.Instance._CoinsForSkipMission + "";
			if (miTotalCoins < InGameConditions.Instance._CoinsForSkipMission) {
				_ValueText [i].color = Color.red;
			}
		}
	}
	void Start()
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		BeginEntry();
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

	public override void OnBackButtonPressed ()
	{
		_ScreenManager.CloseGUIItemManager(name);
		PlayerPrefs.SetString ("PreviousPageLoaded", "MainMenuUIItemsManager");
		_ScreenManager.LoadGUIItemManager("MainMenuUIItemsManager");
		Close();
	}

	public override void OnSelectedEvent(GUIItem pObject)
	{
		Debug.Log ("Selected Event : " + pObject);
		// Taps during the entry or exit animation are dropped before the click sound plays.
		if (IsAnimating) {
			return;
		}
		CSoundManager.Instance.SFXPlayer.Play ("Button_Click");
		switch (pObject.name) {
		case "BackBtn":
			OnBackButtonPressed ();
			break;
		case "CoinNoBtn":
			LoadStore();
			break;
		case "CoinBtn":
			LoadStore();
			break;
		case "SettingsBtn":
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager ("SettingsScreenUiItemsManager");
			Close ();
			break;
		case "InfoBtn":
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager ("CreditsScreenUIItemsManager");
			Close ();
			break;
		case "AchievementsBtn":
			break;
		case "LeaderBoardBtn":
			break;
		case "LeaderBoardBtnIOS":
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Achievement, string.Empty, null);
			break;
		case "PowerUpBtn":
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager ("UpgradesScreenUIItemsManager");
			Close ();
			break;
		case "AchievementBtn1":
			// Only an active slot can be skipped, so taps on completed slots do nothing. On a
			// successful deduction the chain is SkipMissions, CheckAndUpdateStatus, SetCoinText,
			// then LoadSuccess, which closes this screen. Too few coins goes to LoadStore instead.
			if (_AchievementStatus[0] == AchievementStatus.eActive) {
				if (DeductAmount (InGameConditions.Instance._CoinsForSkipMission)) {
					SkipMissions (0);
					CheckAndUpdateStatus ();
					SetCoinText ();
					LoadSuccess ();
				} else {
					LoadStore ();
				}
			}
			break;
		case "AchievementBtn2":
			if (_AchievementStatus[1] == AchievementStatus.eActive) {
				if (DeductAmount (InGameConditions.Instance._CoinsForSkipMission)) {
					SkipMissions (1);
					CheckAndUpdateStatus ();
					SetCoinText ();
					LoadSuccess ();
				} else {
					LoadStore ();
				}
			}
			break;
		case "AchievementBtn3":
			if (_AchievementStatus[2] == AchievementStatus.eActive) {
				if (DeductAmount (InGameConditions.Instance._CoinsForSkipMission)) {
					SkipMissions (2);
					CheckAndUpdateStatus ();
					SetCoinText ();
					LoadSuccess ();
				} else {
					LoadStore ();
				}
			}
			break;
		default:
			break;
		}
	}

	void LoadStore ()
	{
	}

	void LoadSuccess()
	{

		// Records this object's name under CommonData._ScreenToLoad before swapping to the
		// purchase popup and destroying this screen.
		PlayerPrefs.SetString (CommonData._ScreenToLoad, this.name);
		_ScreenManager.CloseGUIItemManager (name);
		_ScreenManager.LoadGUIItemManager ("PurchaseSuccessPopUp");
		Close ();
	}

	void SetCoinText()
	{
		// Starts from 100 and writes it when the key is absent, so the first visit seeds the
		// stored balance. Balances above 999999 shrink the label to 0.32 scale; nothing here
		// restores the scale.
		int Coins = 100;
		if (PlayerPrefs.HasKey (CommonData._TotalCoins)) {
			Coins = PlayerPrefs.GetInt (CommonData._TotalCoins);
		} else {
			PlayerPrefs.SetInt (CommonData._TotalCoins, Coins);
		}
		miTotalCoins = Coins;
		_CoinText.text = "" + Coins;
		if (Coins > 999999) {
			_CoinText.transform.localScale = Vector3.one * 0.32f;
		}
	}

	void Addcoins(int pCoins)
	{
		// Reads the stored balance (100 if absent), saves the sum and shows it. For example,
		// stored 200 plus 500 saves and shows 700. miTotalCoins is not touched, so it keeps 200
		// until the next SetCoinText.
		int Coins = 100;
		if (PlayerPrefs.HasKey (CommonData._TotalCoins)) {
			Coins = PlayerPrefs.GetInt (CommonData._TotalCoins);
			PlayerPrefs.SetInt (CommonData._TotalCoins, Coins + pCoins);
		} else {
			PlayerPrefs.SetInt (CommonData._TotalCoins, Coins + pCoins);
		}
		_CoinText.text = "" + (Coins + pCoins);
	}

	bool DeductAmount(int pAmount)
	{
		// Checks and updates the cached balance, then persists it. For example, 120 against a cost
		// of 50 saves 70 and returns true; 40 returns false and writes nothing.
		if (miTotalCoins >= pAmount) {
			miTotalCoins -= pAmount;
			PlayerPrefs.SetInt (CommonData._TotalCoins, miTotalCoins);
			return true;
		} else {
			return false;
		}
	}

	void SkipMissions(int pMission)
	{
		// Flags the objective entry returned by ObjectiveHandler, so pMission must be below its
		// count. If every objective is now complete, the next set is loaded and SetMission
		// redraws; otherwise the completion count is checked here. The caller then runs
		// CheckAndUpdateStatus once more.
		List<Objective> Objectives = ObjectiveHandler.Instance.GetObjectives ();
		Objectives [pMission]._Completed = true;
		Objectives [pMission]._Notification = true;
		_AchievementStatus [pMission] = AchievementStatus.eCompleted;
		if (ObjectiveHandler.Instance.CheckAllObjectivesComplete ()) {
			ObjectiveHandler.Instance.LoadNextObjectiveSet ();
			SetMission ();
		} else {
			CheckAndUpdateStatus();
		}
	}

	void SetMission()
	{
		List<Objective> Objectives = ObjectiveHandler.Instance.GetObjectives ();

		// Exactly three objectives fill the slots. Any other count shows the placeholder text in
		// every _Missions slot and marks each slot completed, which hides its skip button.
		if (Objectives.Count == 3) {
			for (int i = 0; i < Objectives.Count; i++) {
				_Missions [i].text = Objectives [i]._Description;
				if (Objectives [i]._Completed) {
					_AchievementStatus [i] = AchievementStatus.eCompleted;
				} else {
					_AchievementStatus [i] = AchievementStatus.eActive;
				}
			}
		} else {
			for (int i = 0; i < _Missions.Length; i++) {
				_Missions [i].text = "COMING SOON ...";
				_AchievementStatus [i] = AchievementStatus.eCompleted;
			}
		}
		// After statuses change, the labels and the button/tick visibility are refreshed from
		// them.
		SetMultiplierText ();
		CheckAndDisplayReward ();
		SkipButtonsEnabler ();
	}

	void SetMultiplierPlayerPrefs()
	{
	}

	void GetMultiplierPlayerPrefs()
	{
		// Below 10 shows the reward text; 10 or more shows the reward image.
		if (!PlayerPrefs.HasKey ("MultiplierCount")) {
			miMultiplierCount = 1;
			SetMultiplierPlayerPrefs ();
		}
		miMultiplierCount = PlayerPrefs.GetInt ("MultiplierCount");
		if (miMultiplierCount < 10) {
			_RewardTextObj.SetActive (true);
			_RewardImage.SetActive (false);
		} else {
			_RewardTextObj.SetActive (false);
			_RewardImage.SetActive (true);
		}
	}

	void CheckAndUpdateStatus()
	{
		// Recounts completed slots from scratch on each call. With three or more, the reward
		// branch runs and SetMission redraws from ObjectiveHandler's current objectives.
		miCompletedAchievement = 0;
		for (int i = 0; i < _AchievementStatus.Length; i++) {
			if (_AchievementStatus [i] == AchievementStatus.eCompleted) {
				miCompletedAchievement++;
			}
		}
		if (miCompletedAchievement >= 3) {
			if (miMultiplierCount < 10) {
				miMultiplierCount++;
				SetMultiplierText ();
				SetMultiplierPlayerPrefs ();
			} else {
				Addcoins (500);
			}
			CheckAndDisplayReward ();
			SetMission ();
		}
		SkipButtonsEnabler ();
	}

	void CheckAndDisplayReward()
	{
		// For example, a count of 3 shows "X4". At 10 or more the text object is hidden and the
		// image shown.
		if (miMultiplierCount < 10) {
			_RewardText.text = "X" + (miMultiplierCount + 1);
		} else {
			_RewardTextObj.SetActive (false);
			_RewardImage.SetActive (true);
		}
	}

	void SkipButtonsEnabler()
	{
		// The skip button and the tick are mutually exclusive per slot, indexed in parallel with
		// _AchievementStatus.
		for (int i = 0; i < _AchievementStatus.Length; i++) {
			if (_AchievementStatus [i] == AchievementStatus.eCompleted) {
				_SkipButtonArr [i].gameObject.SetActive (false);
				_TickImageObj [i].SetActive (true);
			} else {
				_SkipButtonArr [i].gameObject.SetActive (true);
				_TickImageObj [i].SetActive (false);
			}
		}
	}

	void SetMultiplierText()
	{
		Debug.Log ("Mission Text Update");
		// Replaces miMultiplierCount with the stored value, so any in-memory change is overwritten
		// by what PlayerPrefs holds.
		miMultiplierCount = PlayerPrefs.GetInt ("MultiplierCount");
		MissionMultiplierText.text = "MULTIPLIER : X" + miMultiplierCount;
	}

	public void OnEntryAnimationCompleted()
	{
		
	}

	public void OnExitAnimationCompleted()
	{
		Close ();
	}

	void Close()
	{
		// Destroys the whole GameObject. Navigation paths call CloseGUIItemManager before this.
		Destroy (this.gameObject);
	}
}

/*
 * Runs the settings screen: it toggles music, sound effects and the tutorial through PlayerPrefs
 * flags and the sound manager, sends mic opt-out requests through the external interface, and
 * navigates to other screens. Awake seeds default volume and tutorial preferences before OnEnable
 * reads them. OnEnable hides the leaderboard and sign-in objects, sets the on-images from stored
 * flags, and shows the coin balance and upgrade badge. Navigation cases close this manager, load
 * the target screen and destroy this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenuManager : GUIItemsManager
{
	public GameObject _MusicOnImageObj;
	public GameObject _SFXOnImageObj;
	public GameObject _TutorialOnImageObj;
	public GameObject _googleSignOutImgObj;
	public Text _CoinText;
	public GameObject _UpdatesAvailableObj;
	public Text _UpdatesAvailableText;
	int miAvailableUpdates;
	public GameObject _OptOutOn;
	public GameObject _OptOutoff;
	public GameObject _LeaderBoardAndroid;
	public GameObject _LeaderBoardIOS;
	public GameObject _GoogleSignInBtn;


	public SettingsMenuManager ()
	{
	
	}

	void Awake()
	{
		// Awake runs before OnEnable, so the tutorial default exists when CheckStatus reads it.
		AssignPrefs ();
	}

	void Start ()
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		BeginEntry ();
	}

	public void OnEnable ()
	{
		_LeaderBoardIOS.SetActive (false);
		_LeaderBoardAndroid.SetActive (false);
		_GoogleSignInBtn.SetActive (false);
		CheckStatus ();
		SetCoinText ();
	}

	public void EnableUIInteractions ()
	{
	}

	public void DisableUIInteractions ()
	{
	}

	public override void OnBackButtonPressed ()
	{
		_ScreenManager.CloseGUIItemManager (name);
		_ScreenManager.LoadGUIItemManager ("MainMenuUIItemsManager");
		Close ();
	}

	public override void OnSelectedEvent (GUIItem pObject)
	{
		if (IsAnimating) {
			return;
		}
		CSoundManager.Instance.SFXPlayer.Play ("Button_Click");
		// The base handler runs after the click sound and before this screen's own switch.
		base.OnSelectedEvent (pObject);
		switch (pObject.name) {
		case "MusicBtn":
			ChangeMusicStatus ();
			break;
		case "SFXBtn":
			ChangeSoundStatus ();
			break;
		case "TutorialBtn":
			ChangeTutorialStatus ();
			break;
		case "OptOutOn":
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.MicStatus, "1",MicCallback);
			break;
		case "OptOutOff":
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.MicStatus, "0",MicCallback);
			break;
		case "PrivacyPolicy":
			Application.OpenURL ("http://studio.example/privacy-policy/");
			break;
		case "BackBtn":
			OnBackButtonPressed ();
			break;
		case "AchievementsBtn":
			DisableUIInteractions ();
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager ("MissionsScreenUIItemsManager");
			Close ();
			break;
		case "LeaderBoardBtn":
			break;
		case "LeaderBoardBtnIOS":
			break;
		case "InfoBtn":
			CSoundManager.Instance.SFXPlayer.Play ("Button_Click");
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager ("CreditsScreenUIItemsManager");
			Close ();
			break;
		case "PowerUpBtn":
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager ("UpgradesScreenUIItemsManager");
			Close ();
			break;
		case "CoinBtn":
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager ("StoreScreenUIItemsManager");
			Close ();
			break;
		case "CoinNoBtn":
			_ScreenManager.CloseGUIItemManager (name);
			_ScreenManager.LoadGUIItemManager ("StoreScreenUIItemsManager");
			Close ();
			break;
		case "GoogleBtn":
			ChangeGoogleLoginImage();
			break;
		default:
			Debug.Log(pObject.name + "not found");
			break;
		}
	}

	void GoogleAuthenticateCallback (bool pSuccess)
	{
		ChangeGoogleLoginImage ();
	}
	void ChangeMusicStatus ()
	{
		// Seeds the mute key to 0 when missing. A stored 1 unmutes the music player and shows the
		// on-image; any other value mutes it and hides the image. The key is written here only
		// when it is missing.
		if (!PlayerPrefs.HasKey (CommonData._BGVolume + "Mute")) {
			PlayerPrefs.SetInt (CommonData._BGVolume + "Mute", 0);
		}
		if (PlayerPrefs.GetInt (CommonData._BGVolume + "Mute") == 1) {
			_MusicOnImageObj.SetActive (true);
			CSoundManager.Instance.MusicPlayer.Mute = false;
		} else {
			_MusicOnImageObj.SetActive (false);
			CSoundManager.Instance.MusicPlayer.Mute = true;
		}
	}

	void ChangeSoundStatus ()
	{
		// Same pattern as music, using the sound-effects key and player.
		if (!PlayerPrefs.HasKey (CommonData._FXVolume + "Mute")) {
			PlayerPrefs.SetInt (CommonData._FXVolume + "Mute", 0);
		}
		if (PlayerPrefs.GetInt (CommonData._FXVolume + "Mute") == 1) {
			_SFXOnImageObj.SetActive (true);
			CSoundManager.Instance.SFXPlayer.Mute = false;
		} else {
			_SFXOnImageObj.SetActive (false);
			CSoundManager.Instance.SFXPlayer.Mute = true;
		}
	}

	void ChangeTutorialStatus()
	{
		// Flips the stored tutorial flag between 1 and 0 and shows the on-image to match. A
		// missing key reads as 0, so the flag becomes 1.
		if (PlayerPrefs.GetInt (CommonData._Tutorial) == 1) {
			PlayerPrefs.SetInt (CommonData._Tutorial,0);
			_TutorialOnImageObj.SetActive (false);
		} else {
			PlayerPrefs.SetInt (CommonData._Tutorial,1);
			_TutorialOnImageObj.SetActive (true);
		}
	}

	void ChangeGoogleLoginImage()
	{

	}

	void AssignPrefs ()
	{
		// Defaults are full volume and tutorial on, and each is written only when absent, so
		// existing choices survive.
		if (!PlayerPrefs.HasKey (CommonData._BGVolume)) {
			PlayerPrefs.SetFloat (CommonData._BGVolume, 1.0f);
		}
		if (!PlayerPrefs.HasKey (CommonData._FXVolume)) {
			PlayerPrefs.SetFloat (CommonData._FXVolume, 1.0f);
		}
		if (!PlayerPrefs.HasKey (CommonData._Tutorial)) {
			PlayerPrefs.SetInt (CommonData._Tutorial, 1);
		}
	}

	void CheckStatus ()
	{
		// The senses differ: a mute flag of 1 hides its on-image, while a tutorial flag of 1 shows
		// its on-image.
		if (PlayerPrefs.GetInt (CommonData._BGVolume + "Mute") == 1) {
			_MusicOnImageObj.SetActive (false);
		} else {
			_MusicOnImageObj.SetActive (true);
		}
		if (PlayerPrefs.GetInt (CommonData._FXVolume + "Mute") == 1) {
			_SFXOnImageObj.SetActive (false);
		} else {
			_SFXOnImageObj.SetActive (true);
		}
		if (PlayerPrefs.GetInt (CommonData._Tutorial) == 1) {
			_TutorialOnImageObj.SetActive (true);
		} else {
			_TutorialOnImageObj.SetActive (false);
		}
	}

	void SetCoinText ()
	{
		// Same coin seeding as the missions screen: a missing key stores and shows 100. It also
		// refreshes the upgrade badge from UpgradeManager.
		int Coins = 100;
		if (PlayerPrefs.HasKey (CommonData._TotalCoins)) {
			Coins = PlayerPrefs.GetInt (CommonData._TotalCoins);
		} else {
			PlayerPrefs.SetInt (CommonData._TotalCoins, Coins);
		}
		_CoinText.text = "" + Coins;
		miAvailableUpdates = UpgradeManager.Instance.UpgradeAvailable ();
		if (miAvailableUpdates > 0) {
			_UpdatesAvailableObj.SetActive (true);
			_UpdatesAvailableText.text = miAvailableUpdates.ToString ();
		} else {
			_UpdatesAvailableObj.SetActive (false);
		}
		if (Coins > 999999) {
			_CoinText.transform.localScale = Vector3.one * 0.32f;
		}
	}

	public void OnEntryAnimationCompleted ()
	{

	}

	public void OnExitAnimationCompleted ()
	{
		Close ();
	}

	void Close ()
	{
		Destroy (this.gameObject);
	}

	void CheckOptOutStatus()
	{
	}

	void MicCallback(eEXTERNAL_REQ_TYPE requestType,string requestedID,string result)
	{
		SetMicButtonStatus ();
	}
	void SetMicButtonStatus()
	{
		// The callback ignores its arguments and re-reads IsMicOn. When true, the off button shows
		// and the on button hides; when false, the reverse.
		bool result = ExternalInterfaceHandler.Instance.IsMicOn;
		if (result) {
			_OptOutoff.gameObject.SetActive (true);
			_OptOutOn.gameObject.SetActive (false);		
		} else {
			_OptOutoff.gameObject.SetActive (false);
			_OptOutOn.gameObject.SetActive (true);	
		}
	}
}

/*
 * Handles the pause overlay during gameplay. Resume (or back) deactivates background ads on the
 * button path, closes the overlay and calls Resume on the gameplay manager. Menu adds the run's
 * coins to the stored total and loads the MainMenu scene, and Replay loads GameScene. Both set
 * Time.timeScale to 1 first. Update treats Escape as back only while the gameplay subscreen is
 * ePause.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuManager : GUIItemsManager {

	public PauseMenuManager ()
	{
	}

	void Start ()
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		BeginEntry();
	}

	public void OnEnable()
	{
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
		_ScreenManager.CloseGUIItemManager(transform.name);
		GamePlayVariables._GamePlayItemsManager.Resume ();
		Close ();
	}

	public override void OnSelectedEvent(GUIItem pObject)
	{
		if (IsAnimating) {
			return;
		}
		CSoundManager.Instance.SFXPlayer.Play ("Button_Click");
		if (pObject.name == "MenuBtn") {
			// Banks the run's coins before leaving the scene. For example, stored 300 plus 45 run
			// coins saves 345.
			SetCoinText ();
			Time.timeScale = 1.0f;
			Debug.Log ("Menu Btn Clicked");
			Application.LoadLevel("MainMenu");
			PlayerPrefs.DeleteKey(CommonData._ScreenToLoad);
		}
		if (pObject.name == "ResumeBtn") {
			ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
			_ScreenManager.CloseGUIItemManager(transform.name);
			GamePlayVariables._GamePlayItemsManager.Resume ();
			Close ();
		}
		if (pObject.name == "ReplayBtn") {
			Time.timeScale = 1.0f;
			Application.LoadLevel ("GameScene");
		}
	}

	private void SetCoinText()
	{
		// With no stored key the base is 100, so banking 20 coins on a first run saves 120.
		int Coins = 100;
		if (PlayerPrefs.HasKey (CommonData._TotalCoins)) {
			Coins = PlayerPrefs.GetInt (CommonData._TotalCoins) + GamePlayVariables._PlayerCoins;
			PlayerPrefs.SetInt (CommonData._TotalCoins, Coins);
		} else {
			Coins += GamePlayVariables._PlayerCoins;
			PlayerPrefs.SetInt (CommonData._TotalCoins, Coins);
		}
	}

	void Update ()
	{
		if (IsAnimating) {
			return;
		}
		// Escape acts only while the gameplay manager's subscreen is ePause.
		if (Input.GetKeyDown (KeyCode.Escape) && GamePlayItemsManager.Instance._SubScreen == SubScreen.ePause) {
			OnBackButtonPressed ();
		}
	}

	public void OnEntryAnimationCompleted()
	{
	}

	public void OnExitAnimationCompleted()
	{
		Close ();
	}

	public void Close()
	{
		Destroy (this.gameObject);
	}

}

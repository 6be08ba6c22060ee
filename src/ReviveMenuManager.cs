/*
 * Offers a revive after the player dies. OnEnable sets the gameplay subscreen to eRevive, starts a
 * ten-step CountDown coroutine that updates the number text, loads the coin total and fills the
 * info text. Separately, Update drains a slider from 450 ticks once the entry animation has
 * finished. Reaching the bottom, Escape or Skip calls OnBackButtonPressed, which loads game over
 * and closes. A paid revive costs _CoinsForRevive times CommonData._ContinuesReviveCount; a
 * watched video ad revives through the ShowVideoAds callback and lowers that count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ReviveMenuManager : GUIItemsManager
{
	/// <summary>
	/// Base price per revive. The shown and charged price is this times
	/// CommonData._ContinuesReviveCount.
	/// </summary>
	int _NumberOfCoinstoDeduct;
	public Text _CountDownText;
	public Text _InformationText;
	public Text _ReviveCoinText;
	public Slider _CountDownSlider;
	public GameObject _WatchVideo;
	int miCountDown = 0;
	int totalcoins = 0;
	bool mbEntryComplete = false;
	int miSliderTicks;

	public ReviveMenuManager ()
	{
	}	
	public void OnEnable()
	{
		_NumberOfCoinstoDeduct = InGameConditions.Instance._CoinsForRevive;
		GamePlayVariables._GamePlayItemsManager._SubScreen = SubScreen.eRevive;
		miCountDown = 10;
		StartCoroutine ("CountDown");
		// 450 ticks times 0.002 gives a starting slider value of 0.9. Update removes one tick per
		// frame.
		miSliderTicks = 450;
		totalcoins = PlayerPrefs.GetInt (CommonData._TotalCoins);
		SetInformationText ();
	}
	void Start ()
	{
		// Passes the callback so mbEntryComplete is set and the slider starts only after the entry
		// animation.
		BeginEntry (OnEntryAnimationCompleted);
	}

	public void Close()
	{
		Destroy (this.gameObject);
	}

	public void OnDisable()
	{
	}

	public void EnableUIInteractions()
	{
		SetEnable (true);
	}

	public void DisableUIInteractions()
	{
		SetEnable (false);
	}

	public override void OnBackButtonPressed ()
	{
		GamePlayItemsManager.Instance.LoadGameOverScreen();
		_ScreenManager.CloseGUIItemManager(transform.name);
		// Stops the running countdown coroutine before the object is destroyed.
		StopCoroutine ("CountDown");
		Close();
	}

	public override void OnSelectedEvent(GUIItem pObject)
	{
		if (IsAnimating) {
			return;
		}
		CSoundManager.Instance.SFXPlayer.Play ("Button_Click");
		switch (pObject.name) {
		case "SpendBtn":
			// For example, a base of 50 and a count of 2 costs 100; a balance of 120 saves 20,
			// revives and continues the game. Otherwise the store path runs. Both paths stop the
			// countdown and destroy this screen.
			if(totalcoins - _NumberOfCoinstoDeduct*CommonData._ContinuesReviveCount >=0)
			{
				totalcoins -= _NumberOfCoinstoDeduct*CommonData._ContinuesReviveCount;
				PlayerPrefs.SetInt(CommonData._TotalCoins,totalcoins);
				GamePlayVariables._Player.Revive();
				GamePlayVariables._GamePlayItemsManager.Continue();
				_ScreenManager.CloseGUIItemManager(transform.name);
			}
			else
			{
				LoadStore();
			}
			StopCoroutine ("CountDown");
			Close();
			break;		
		case "WatchVideoBtn":
			// Halts the slider while the ad plays. ShowVideoAds sets the flag back on any status
			// other than "true".
			mbEntryComplete = false;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1", ShowVideoAds);
			break;
		case "SkipBtn":
			OnBackButtonPressed ();
			break;
		default:
			break;
		}
	}

	void Update ()
	{
		if (!mbEntryComplete) {
			return;
		}
		if(mbAnimating)
		{
			return;
		}
		// Each frame removes one tick and updates the slider. At 2 or fewer the UI is disabled and
		// the game-over path runs. Holding the mouse button removes 10 more per frame, so the
		// timer drains about eleven times faster.
		miSliderTicks--;
		_CountDownSlider.value = miSliderTicks*0.002f;
		if (miSliderTicks <= 2) {
			DisableUIInteractions();
			miSliderTicks = 0;
			OnBackButtonPressed();
		}
		if(Input.GetMouseButton(0))
		{
			miSliderTicks -= 10;
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBackButtonPressed();
		}
	}

	IEnumerator CountDown ()
	{
		// Each run waits one second, decrements and shows the new value, then starts a fresh
		// coroutine of the same name until 0. Starting from 10, it shows 9 down to 0.
		yield return new WaitForSeconds (1.0f);
		miCountDown--;
		SetCountDownText (miCountDown);
		if (miCountDown <= 0) {
			yield return null;
		} else {
			StartCoroutine ("CountDown");
		}
	}

	void SetCountDownText (int pValue)
	{
		_CountDownText.text = "" + pValue;
	}

	void SetInformationText()
	{
		// For example, a best of 1200 and a score of 900 shows "just 300 away"; zero or less shows
		// the crossed-best message. The price label turns red when the balance cannot cover it.
		int lDistanceNeeded = PlayerPrefs.GetInt ("HighScore0") - GamePlayVariables._PlayerScore;
		if (lDistanceNeeded > 0) {
			_InformationText.text = "just " + lDistanceNeeded + " away from beating your best";
		} else {
			_InformationText.text = "you have crossed your best!!! reach more as you can";
		}
		if(totalcoins < _NumberOfCoinstoDeduct*CommonData._ContinuesReviveCount)
		{
			_ReviveCoinText.color = Color.red;
		}
		else
		{
			_ReviveCoinText.color = Color.white;
		}
		_ReviveCoinText.text = (_NumberOfCoinstoDeduct*CommonData._ContinuesReviveCount).ToString ();
	}

	void LoadStore ()
	{
		Debug.Log ("not Enough Coins");
		PlayerPrefs.SetString (CommonData._ScreenToLoad, this.name);
		PlayerPrefs.SetString ("PreviousPageLoaded", this.name);
		_ScreenManager.CloseGUIItemManager (name);
		// A Constant build type opens the store screen; any other opens NoCoinsPopup.
		if (ExternalInterfaceHandler.Instance.BuildType == ExternalInterfaceHandler.eBuildType.Constant) {
			_ScreenManager.LoadGUIItemManager ("StoreScreenUIItemsManager");
		} else {
			_ScreenManager.LoadGUIItemManager ("NoCoinsPopup");
		}
		Close ();
	}

	void LoadSuccess()
	{
		Debug.Log ("not Enough Coins");
		PlayerPrefs.SetString (CommonData._ScreenToLoad, this.name);
		PlayerPrefs.SetString ("PreviousPageLoaded", this.name);
		_ScreenManager.CloseGUIItemManager (name);
		_ScreenManager.LoadGUIItemManager ("PurchaseSuccessPopUp");
		Close ();

	}

	public void OnEntryAnimationCompleted()
	{
		mbEntryComplete = true;
	}

	public void OnExitAnimationCompleted()
	{
		Close ();
	}

	void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType,string requestedId,string receivedStatus)
	{
		Debug.Log ("ShowVideoAds().....Data Received..." + receivedStatus);
		// Drops callbacks for any other request type.
		if(reqType != eEXTERNAL_REQ_TYPE.Show_Video_Ads)		//Sanity Check
		{
			Debug.Log ("ShowVideoAds()....Invalid received Data");
			return;
		}
		
		//Check if the video ad was watched successfully
		if (receivedStatus == "true") {
			// Only id "1" is handled, which is the id the WatchVideoBtn request sends. On success
			// the flag is set and _ContinuesReviveCount is lowered, which shrinks the next paid
			// price; then the player revives, the game continues and this screen closes.
			switch (requestedId) {
				case "1":
					//Give Reward
					GamePlayItemsManager.Instance._RevivedUsingVideoAd = true;
					CommonData._ContinuesReviveCount--;
					GamePlayVariables._Player.Revive ();
					GamePlayVariables._GamePlayItemsManager.Continue ();
					_ScreenManager.CloseGUIItemManager (transform.name);
					StopCoroutine ("CountDown");
					Close ();
					break;
				default:
					break;
			}
		}else {
			// Any status other than "true" lets the slider resume draining.
			mbEntryComplete = true;
		}
	}
}

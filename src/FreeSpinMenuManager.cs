/*
 * Runs the free prize wheel. The spin count lives in PlayerPrefs under "NumberOfSpins" and is
 * copied into miNumberofSpinsLeft; it is reloaded on enable and written back after each change.
 * Tapping spin uses up one spin and starts the wheel. When the wheel calls back, its index picks
 * the prize, shows the matching item, and opens a reward panel half a second later. Claiming the
 * reward turns the spin button back on. Spins are also added by the bonus timer callback and by a
 * successful rewarded video result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FreeSpinMenuManager : GUIItemsManager {

	// Public Variables !!!
	public PanelScrolling10	_PanelScrolling10;

	public Text _NumberOfSpinsLeft;
	public Text _CoinText;
	public Text _BonusInfo;
	
	public Button _SpinNowBtn;

	public UVSpin _SpinBonus;
	public BonusTimer _BonusTimer;
	
	public GameObject _RewardPanel;
	public GameObject[] _FreeSpinItems;
	
	/// <summary>
	/// This in-memory count is lost unless SetNumberOfSpins saves it, because OnEnable reads the
	/// count back from PlayerPrefs.
	/// </summary>
	private int miNumberofSpinsLeft = 0;
	
	void Awake() {
		Debug.Log ("Free spin awake");
		// The timer callback is registered in Awake, so it exists before OnEnable and Start run.
		_BonusTimer.InitializeWithCallBack( FreeSpinReceived );
	}
	
	void Start () {
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		BeginEntry( null );
	}
	
	#region BASE_FUNCTIONS
	
	public void OnEnable() {
		Debug.Log ("Free spin enable");
		SetCoinText();
		GetNumberOfSpins();
		EnableSpinButton();
		_RewardPanel.SetActive(false);
		_BonusInfo.text = string.Empty;
	}
	//Free Spin Received
	void FreeSpinReceived() {
		// The count is reloaded from PlayerPrefs before it is incremented, so a spin stored
		// elsewhere (such as a game-over video reward) is kept. The new count is then saved, the
		// button is refreshed, and the timer is told the bonus was taken.
		GetNumberOfSpins();
		EarnSpin();
		SetNumberOfSpins();
		EnableSpinButton();
		_BonusTimer.BonusReceived();
	}

	public void OnDisable() {
	}
	
	public void EnableUIInteractions() {
		SetEnable( true );
	}
	
	public void DisableUIInteractions() {
		SetEnable( false );
	}
	
	#endregion
	
	#region OVERRIDE_FUNCTIONS
	
	public override void OnBackButtonPressed() {
		_ScreenManager.CloseGUIItemManager( gameObject.name );
		
		// Returns to the main menu when CommonData._MenuScene is set, and to the game-over screen
		// otherwise.
		if(CommonData._MenuScene) {
			_ScreenManager.LoadGUIItemManager( "MainMenuUIItemsManager" );
			Close();
		}else {
			_ScreenManager.LoadGUIItemManager( "GameOverUIItemsManager");
			Close ();
		}
	}

	public override void OnSelectedEvent( GUIItem pObject ) {
	
		if (IsAnimating) {
			return;
		}
		
		CSoundManager.Instance.SFXPlayer.Play("Button_Click");

		switch ( pObject.name ) {
		case "BackBtn"		:{
                OnBackButtonPressed();
			}
			break;
			
		case "CoinBtn"	:{}	break;
			
		case "EarnSpinBtn"	:{}	break;
			
		case "SpinNowBtn"	:{
			// The count is decremented and saved before the wheel turns; with no spin left the tap
			// does nothing. Input is disabled so a second tap can't start another spin;
			// ShowRewardPopup turns input back on.
			if( !CheckForSpin() ) {
				break;
			}
			SetNumberOfSpins();
			DisableUIInteractions();
			
			_SpinBonus.BeginSpinWithCallBack( SpinComplete );
		}
		break;
		
		case "RewardClaimed"	:{
			RewardClaimed();
		}
		break;

		}
	}
	
	#endregion
	#region CALLBACK_FUNCTIONS
	
	void SpinComplete() {
		// The wheel index decides both the prize and which _FreeSpinItems entry is shown, so that
		// array must follow the same order as the wheel's segments.
		int lSelectedItem = _SpinBonus.GetSelectedItem();
		Debug.Log("Item selected "+lSelectedItem);
		RecieveBonus( lSelectedItem );
	}
	
	void RewardClaimed() {
		EnableSpinButton();
		
		_BonusInfo.text = string.Empty;
		_RewardPanel.transform.localScale = Vector3.zero;
		_RewardPanel.SetActive(false);
		
		_SpinBonus.BeginNormalAnimation();
	}
	
	#endregion
	#region LOCAL_FUNCTIONS
	//Recieving Bonus based on the lucky wheel
	void RecieveBonus( int pItemNumber ) {
		
		// Index 0 gives 100 coins, 1 gives 200, 2 gives 500, 3 gives one head start and 4 gives
		// one wings. Any other value gives nothing.
		switch( pItemNumber) {
		case 0	: {
			Addcoins( 100 );
			_BonusInfo.text = "Hurray\nReceived 100 Coins";
		}
		break;
		case 1	: {
			Addcoins( 200 );
			_BonusInfo.text = "Hurray\nReceived 200 Coins";
		}
		break;
		case 2	: {
			Addcoins( 500 );			
			_BonusInfo.text = "Hurray\nReceived 500 Coins";
		}
		break;
		case 3	: {
			AddHeadStarts( 1 );
			_BonusInfo.text = "Hurray\nReceived 1 HeadStart";
		}
		break;
		case 4	: {
			AddWingsCount ( 1 );			
			_BonusInfo.text = "Hurray\nReceived 1 Wings";
		}
		break;
		
		default:{
		
		}
		break;
		}
				
		for( int i = 0; i < _FreeSpinItems.Length; i++ ) {
			_FreeSpinItems[ i ].SetActive( false );
		}
		
		// All prize items are hidden first, so only the item at the wheel index stays visible. The
		// index must be within _FreeSpinItems.
		_FreeSpinItems[ pItemNumber ].SetActive( true );
		StartCoroutine("ShowRewardPopup");
	}
	
	IEnumerator ShowRewardPopup() {
		// After half a second, input comes back and the reward panel animates in.
		yield return new WaitForSeconds(0.5f);
		EnableUIInteractions();
		_RewardPanel.SetActive(true);
		_RewardPanel.GetComponent<AnimationWithCurves>().Animate();
		StopCoroutine("ShowRewardPopup");
	}

	void UpdateTheSpinsText() {
		_NumberOfSpinsLeft.text = "REMAINING SPINS : " + miNumberofSpinsLeft;
	}

	void EarnSpin() {
		miNumberofSpinsLeft ++;
		UpdateTheSpinsText();
	}

	bool CheckForSpin() {
		// The count is only decremented while spins remain, so it never goes below zero; false
		// when no spin was left.
		if( miNumberofSpinsLeft > 0 ) {
			miNumberofSpinsLeft --;
			_PanelScrolling10.CanScroll(true);
			UpdateTheSpinsText();
			return true;
		}
		return false;
	}
	
	void EnableSpinButton() {
		// The spin button can be pressed only while at least one spin is left.
		if( miNumberofSpinsLeft <= 0 ) {
			_SpinNowBtn.interactable 	= false;
		}else {
			_SpinNowBtn.interactable 	= true;
		}
		UpdateTheSpinsText();
	}

	void SetNumberOfSpins() {
		PlayerPrefs.SetInt( "NumberOfSpins" ,miNumberofSpinsLeft );
	}

	void GetNumberOfSpins() {
		// The first visit grants one spin and stores it right away.
		if( !PlayerPrefs.HasKey( "NumberOfSpins" )) {
			miNumberofSpinsLeft = 1;
			PlayerPrefs.SetInt( "NumberOfSpins" ,miNumberofSpinsLeft );
		}else {
			miNumberofSpinsLeft = PlayerPrefs.GetInt( "NumberOfSpins" );
		}
	}

	void SetCoinText() {
		int lcurCoinCount = 100;
		
		if( PlayerPrefs.HasKey( CommonData._TotalCoins )) {
			lcurCoinCount = PlayerPrefs.GetInt( CommonData._TotalCoins );
		}else {
			PlayerPrefs.SetInt( CommonData._TotalCoins, lcurCoinCount  );
		}
		
		this._CoinText.text = string.Empty + lcurCoinCount;
	}
	
	void Addcoins( int pCoins ) {
		// A missing total starts from 100, so a first 200-coin prize stores 300.
		int lcurCoinCount = 100;
		
		if( PlayerPrefs.HasKey( CommonData._TotalCoins )) {
			lcurCoinCount = PlayerPrefs.GetInt( CommonData._TotalCoins);
			PlayerPrefs.SetInt( CommonData._TotalCoins, lcurCoinCount + pCoins );
		}else {
			PlayerPrefs.SetInt( CommonData._TotalCoins, lcurCoinCount + pCoins  );
		}
		this._CoinText.text = string.Empty + ( lcurCoinCount + pCoins );
	}

	void AddHeadStarts( int pNumberOfHeadSarts ) {
		// A missing head-start count reads as 0, so the first prize stores 1.
		int lcurHeadCount = PlayerPrefs.GetInt( CommonData._HeadStartCount );
		lcurHeadCount += pNumberOfHeadSarts;
		PlayerPrefs.SetInt( CommonData._HeadStartCount, lcurHeadCount );
	}

	void AddWingsCount( int pNumberOfWings ) {
		if( PlayerPrefs.HasKey( CommonData._WingsCount )) {
			int lcurWingsCount = PlayerPrefs.GetInt( CommonData._WingsCount );
			lcurWingsCount += pNumberOfWings;
			PlayerPrefs.SetInt( CommonData._WingsCount, lcurWingsCount );
		}else {
			PlayerPrefs.SetInt( CommonData._WingsCount, 10 + pNumberOfWings );
		}
	}

	public void OnEntryAnimationCompleted() {
	}
	
	public void OnExitAnimationCompleted() {
		Close();
	}
	
	public void Close() {
		Destroy( this.gameObject );
	}
	
	/// <summary>
	/// Only a Show_Video_Ads result with status "true" and id "1" acts here. It adds one spin,
	/// saves it, and refreshes the button and text.
	/// </summary>
	private void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType,string requestedId,string receivedStatus)
	{
		Debug.Log("ShowVideoAds().....Data Received..." + receivedStatus);
		
		if(reqType != eEXTERNAL_REQ_TYPE.Show_Video_Ads)
		{
			Debug.Log("ShowVideoAds()....Invalid received Data");
			return;
		}
		
		if(receivedStatus == "true")
		{
			switch(requestedId)
			{
				case ("1"):	//Free Spin Ads For Reward
				{
					EarnSpin();
					SetNumberOfSpins();
					EnableSpinButton();
					break;
				}
			}
		}
	}
	#endregion
}

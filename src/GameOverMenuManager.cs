/*
 * Builds the end-of-run screen. On enable it records itself as the previous page, shows the chosen
 * character, and merges the run's score into a four-slot local high-score table kept in
 * PlayerPrefs. It then animates the score sliders, adds the run's coins to the saved total, and
 * picks which option panels to show. Buttons open the upgrades or spin screens through the screen
 * manager, or reload the menu or game scene through ShowFullAds. Rewarded-video results arrive in
 * ShowVideoAds and grant coins, a 2X coin flag for the next run, or an extra spin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameOverMenuManager : GUIItemsManager {
	
	/// <summary>
	/// Exactly one of these objects is active: the one at the saved "CharacterSelected" index.
	/// </summary>
	public GameObject[] 	_CharacterArr;
	public GameObject		_FriendsContent;
	public GameObject		_GlobalContent;
	public GameObject		_GoogleLogInContent;
	public GameObject		_GoogleLoggedInContent;
	public GameObject		_FriendsBtnImg;
	public GameObject		_GlobalBtnImg;
	
	private int				miCurrentScore;
	private int				miTopScore;
	private int				miGlobalHighScore;
	private int				miFriendsHighScore;
	private float			mfLocalSliderValue;
	private float			mfGlobalSliderValue;
	private float			mfTempValue;
	
	public Texture2D		_DefaultDPTexture;
	
	private string			_Message = "Loaded Game Over";
	private bool			mbGoogleSignedIn;
	
	public Text				_PreLoginText;
	public Text				_MessageText;
	
	[Space (10)]
	public GameObject[]		_OptionsObject;
	public GameObject		_UpdatesAvailableObj;

	public Text				_CurScoreText;
	public Text				_TotalCoinText;
	public Text				_CurCoinText;
	public Text				_HighScoreText;
	public Text				_CurScoreTitleText;
	public Text				_UpdatesAvailableText;

	public Slider			_HiScoreSlider;
	public Slider			_CurScoreSlider;

	public ScrollSnap		_ScrollSnap;

	public ParticleSystem	_NewHighScoreEffect;
	[Space (10)]
	public GameObject		_VideoAdDoubleCoins;
	public Text				_DoubleCoinsText;

	private int				miAvailableUpdates;
	
	public GameObject		_LeaderBoardForAndroid;
	public GameObject		LeaderBoardForIOS;
	public Text[]			HighScoreText;
	/// <summary>
	/// Holds the high scores in descending order, with index 0 as the best. They are stored as
	/// "HighScore0" to "HighScore3", one key per slot, so the array length sets how many keys are
	/// read and written.
	/// </summary>
	[SerializeField] private int[] LocalHighScore = new int[4];
	[SerializeField] private int[] GlobalHighScore = new int[4];
	
	public List<LocalLeaderBoardDetails> _FriendsLeaderBoardScores = new List<LocalLeaderBoardDetails>();
	public List<GlobalLeaderBoardDetails> _GlobalLeaderBoardScores = new List<GlobalLeaderBoardDetails>();

	private int miGameCount;

	private bool mbIsLocalScore = true;
	/// <summary>
	/// Holds the last tapped item, which ShowFullAds reads to choose the scene to load.
	/// </summary>
	private GUIItem mSelectedItem;
	
	#region BASE_FUNCTIONS
	
	public void OnEnable() {
		
		//To Open From the Main menu when Clicked Share Button in Game Over
		PlayerPrefs.SetString("PreviousPageLoaded","GameOverUIItemsManager");

		// DummyMenuManager reads "PreviousPageLoaded". When it holds this screen's name, the main
		// menu is loaded before the saved target screen.
		miGameCount = PlayerPrefs.GetInt( "GameCount" );
		// The count is bumped only when it is a multiple of 6, including 0 on the first run: 0
		// becomes 1 and 6 becomes 7. Other values are left unchanged here.
		if(miGameCount%6 == 0) {
			miGameCount++;
			PlayerPrefs.SetInt( "GameCount", miGameCount );
				
		}

		_LeaderBoardForAndroid.SetActive(false);
		LeaderBoardForIOS.SetActive(true);
		
		mfTempValue = 0f;
		
		// The order matters. CheckHighScore must run before SetScoreSlider because it sets
		// miCurrentScore and miTopScore. SetCoinText must run before DisplayScore because it can
		// copy the run's coins into UpgradeManager before they are zeroed.
		DisplayCharacter();
		CheckHighScore( GamePlayVariables._PlayerScore );
		EnableAnyOneAtDailySpinPanel();
		
		SetScoreSlider();
		NewHighScoreTextDisplay();
		SetCoinText();
		DisplayScore();
		
		miAvailableUpdates = UpgradeManager.Instance.UpgradeAvailable();
		if (miAvailableUpdates > 0) {
			_UpdatesAvailableObj.SetActive(true);
			_UpdatesAvailableText.text = miAvailableUpdates.ToString();
		}else {
			_UpdatesAvailableObj.SetActive(false);
		}
		
		Debug.Log ("current score is" + miCurrentScore);
	}
	
	void Awake(){
			        // Requests a full-screen ad with id "3" as soon as the object is created.
			        ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3" );
	}
	
	void Start() {
		
		Debug.Log ("Start Function Is Called");
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
	}
	
	private IEnumerator WaitTillEOF() {
		// Waits for the end of the frame. A multiplier count of 3 is reset to 1, and a count of 2
		// hides the 2X offer. It then jumps the scroll view to page 0, 1 or 2, since Random.Range
		// with ints excludes its maximum.
		yield return new WaitForEndOfFrame();
		if(PlayerPrefs.GetInt("AdditionalMultiplierCount") == 3) {
			PlayerPrefs.SetInt("AdditionalMultiplierCount",1);
		}
		else if (PlayerPrefs.GetInt("AdditionalMultiplierCount") == 2 ) {
						_VideoAdDoubleCoins.SetActive(false);
						_DoubleCoinsText.text = "You will get \n2X Coins \nin Next Run";
		}
		_ScrollSnap.GoTotargetPage(Random.Range (0,3));
	}
	
	public void Close() {
		Destroy( this.gameObject );
	}
	
	public void OnDisable() {
	}
	
	public void EnableUIInteractions() {
	}
	
	public void DisableUIInteractions() {
	
	}
	
	#endregion
	
	#region OVERRIDE_FUNCTIONS
	
	public override void OnBackButtonPressed() {
		// Back goes straight to the MainMenu scene and skips the screen manager.
		Application.LoadLevel("MainMenu");
	}

	public override void OnSelectedEvent( GUIItem pObject ) {
		
		// Prevent user input if animating
		if (IsAnimating) {
			return;
		}
		
		// The tapped item is stored before the switch, so ShowFullAds can tell Retry from Home.
		mSelectedItem = pObject;
		
		CSoundManager.Instance.SFXPlayer.Play("Button_Click");
		GUIItemToggle ltoggle;
		
		switch ( pObject.name ) {
		case "RetryBtn"		:{
			ShowFullAds();
			break;
		}
		case "InstallAppBtn":{
			break;
		}
		case "WatchVideo_FreeCoins":{
			break;
		}
		case "WatchVideo_DoubleCoins":{
			break;
		}
		case "WatchVideo_EarnSpin":{
			break;
		}
		case "CoinNoBtn"	:{}	break;
			
		case "GoBtn"		:{	
				_ScreenManager.CloseGUIItemManager( gameObject.name );
				_ScreenManager.LoadGUIItemManager( "UpgradesScreenUIItemsManager" );
				
				Close();
		}
		break;
		case "HomeBtn"		:{
			ShowFullAds();
			break;
		}
		case "PowerUpBtn"	:{
			_ScreenManager.CloseGUIItemManager( gameObject.name );
			_ScreenManager.LoadGUIItemManager( "UpgradesScreenUIItemsManager" );
			
			Close();
		}
		break;
			
		case "CoinBtn"	:{
		Debug.Log("coin Btn Clicked");
		}
		break;
			
		case "SpinBtn"	:{
			_ScreenManager.CloseGUIItemManager( gameObject.name );
			_ScreenManager.LoadGUIItemManager( "FreeSpinUIItemsMangaer" );
			
			Close();
		}
		break;
		
		case "GoogleBtn"	:{
			Debug.Log("google button clicked");
		}
		break;

		case "GlobalBtn"	:{
			// A toggle tap writes IsPublic only when it leaves the toggle selected: 1 for global,
			// 0 for friends.
			ltoggle = pObject.GetComponent<GUIItemToggle>();
			if( ltoggle != null ) {
				if( ltoggle._Selected ) {
					PlayerPrefs.SetInt( "IsPublic", 1 );
					
					_Message = "Get Global Leader board";
				}
				
			}
			
		}
		break;
		
		case "FriendsBtn"	:{
			ltoggle = pObject.GetComponent<GUIItemToggle>();
			if( ltoggle != null ) {
				if( ltoggle._Selected ) {
					PlayerPrefs.SetInt( "IsPublic", 0 );
					
					_Message = "Get Social Leader board";
				}
			}
		}
		break;
		
		case "RightTap"	:{
			_ScrollSnap.NextScreenCommand();
			break;
		}
		case "LeftTap"	:{
			_ScrollSnap.PrevScreenCommand();
			break;
		}
			
		case "MoreGames"	:{
		}
		break;
	
		}
	}
	
	void Update() {
		
		// Escape loads the MainMenu scene on the frame it is pressed, even while IsAnimating is
		// set.
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			Application.LoadLevel("MainMenu");
		}
		
	}
	
	#endregion
	#region LOCAL_FUNCTIONS
	
	void SetCoinText() {
		// With a saved total, the run's coins are added and GamePlayVariables._PlayerCoins is
		// zeroed, so a second enable adds nothing. For example, a total of 1200 plus a run of 80
		// stores 1280. The run amount is copied into UpgradeManager only while _isCoinUpgraded is
		// false. With no saved total, 100 is stored first and the run's coins are added to it.
		int lcurCoinCount = 100;
		
		if( PlayerPrefs.HasKey( CommonData._TotalCoins )) {
			lcurCoinCount = PlayerPrefs.GetInt( CommonData._TotalCoins ) + GamePlayVariables._PlayerCoins;
			PlayerPrefs.SetInt( CommonData._TotalCoins, lcurCoinCount  );
			
			if(!UpgradeManager.Instance._isCoinUpgraded) {
				UpgradeManager.Instance._PlayerCoins = GamePlayVariables._PlayerCoins;
				UpgradeManager.Instance._isCoinUpgraded = true;
			}

			GamePlayVariables._PlayerCoins = 0;
		}else {
			PlayerPrefs.SetInt( CommonData._TotalCoins, lcurCoinCount  );
			SetCoinText();
			return;
		}
		
		this._TotalCoinText.text = string.Empty + lcurCoinCount;
		if (lcurCoinCount > 999999) {
           			this._TotalCoinText.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);
        }
	}
	
	void DisplayScore() {
		// Shows the run's coins from the UpgradeManager copy, because SetCoinText has already
		// zeroed the gameplay value.
		this._CurCoinText.text = UpgradeManager.Instance._PlayerCoins + string.Empty;
		
	}
	
	void DisplayCharacter() {
		// A missing key reads as 0, which selects the first character.
		int lcharacterIndex = PlayerPrefs.GetInt( "CharacterSelected" );
		
		for( int i = 0; i < _CharacterArr.Length; i++ ) {
			if( i == lcharacterIndex ) {
				_CharacterArr[i].SetActive( true );
			}else {
				_CharacterArr[i].SetActive( false );
			}
		}
	}
	
	void PositionSlider() {
		
	}
	
	void CheckHighScore( int pValue ) {
		// Loads the table, inserts the score, saves the table, refreshes miTopScore, then updates
		// the leaderboard panels, in that order.
		GetPlayerprefValues();
		CalculateHighScore( pValue );
		SetPlayerprefValues();
		
		DisplayFriendsHighScore();
	}
	
	void GetPlayerprefValues() {
		for( int i = 0; i < LocalHighScore.Length; i++ ) {
			LocalHighScore[ i ] = PlayerPrefs.GetInt( "HighScore" + i );
		}
	}
	
	void SetPlayerprefValues() {
		for( int i = 0; i < LocalHighScore.Length; i++ ) {
			PlayerPrefs.SetInt( "HighScore" + i, LocalHighScore[ i ] );
		}
		// miTopScore is taken from slot 0 only when that slot is nonzero. miGlobalHighScore is
		// then raised to at least that value.
		if( LocalHighScore[ 0 ] != 0 ) {
			miTopScore = LocalHighScore[ 0 ];
			if( miGlobalHighScore < miTopScore) {
				miGlobalHighScore = miTopScore;
			}
		}
	}
	
	void NewHighScoreTextDisplay() {
		int diff = PlayerPrefs.GetInt( "HighScore0" ) - GamePlayVariables._PlayerScore;
	}
	
	void DisplayFriendsHighScore() {
		// When signed in, only the friends content is shown; otherwise both panels are hidden.
		if( mbGoogleSignedIn ) {
			_GlobalContent.SetActive ( false );
			_FriendsContent.SetActive(true);
		}else {
			_GlobalContent.SetActive(false);
			_FriendsContent.SetActive( false );
		}
	}
	
	void DisplayGlobalHighScore() {
		if( mbGoogleSignedIn ) {
			_GlobalContent.SetActive ( true );
			_FriendsContent.SetActive(false);
		}else {
			_GlobalContent.SetActive ( false );
			_FriendsContent.SetActive(false);
		}
	}
	
	/// <summary>
	/// Finds the first slot the score meets or beats, shifts the lower entries down one place
	/// (dropping the last one), and writes the score into that slot. For example, a table of
	/// 900,500,300,100 and a score of 500 becomes 900,500,500,300. A score below all four slots
	/// leaves the table unchanged.
	/// </summary>
	void CalculateHighScore( int pScore ) {
		miCurrentScore = pScore;
		for( int i = 0; i < LocalHighScore.Length; i++) {
			if( pScore >= LocalHighScore[i] ) {
				for( int j = LocalHighScore.Length - 1; j >= 0 ; j-- ) {
					if( j > i ) {
						LocalHighScore[ j ] = LocalHighScore[ j - 1 ];
					}else {
						LocalHighScore[ i ] = pScore;
						break;
					}
				}
				break;
			}
		}
	}

	void SetScoreSlider() {
		// miTopScore already includes this run when it is the new best, so the shown high score
		// can equal the current score.
		_HighScoreText.text = miTopScore.ToString();
		mfLocalSliderValue = LocalSliderData();
		StartCoroutine("RunLocalSlider");
	}
	
	float LocalSliderData() {
		float lSliderValue = 0f;
		// When the run beats miTopScore, the high-score bar shows top divided by current and the
		// current bar fills completely. Otherwise the current bar is 0.3 plus 0.7 times the ratio
		// to the top score: 400 against 800 gives 0.65, and equal scores give 1.0 (0 against a top
		// of 0 gives 0.3).
		if( miCurrentScore > miTopScore) {
			float lHighScorePercent = (float)miTopScore/(float)miCurrentScore;
			_HiScoreSlider.value = lHighScorePercent;
			lSliderValue = 1.0f;
		}else {
			_HiScoreSlider.value = 1.0f;
			lSliderValue = 0.3f + ((float)miCurrentScore/(float)Mathf.Max( miTopScore, 1 )*0.7f);
		}
		return lSliderValue;
	}
	
	IEnumerator RunLocalSlider() {
		
		float lTempValue = 0f;
		float lTempScore = 0f;
		
		// The bar moves toward its target at one unit per second, while the displayed score counts
		// up to the full value in half a second. After the loop, the exact score is written.
		while( lTempValue < mfLocalSliderValue ) {
			lTempValue = Mathf.MoveTowards( lTempValue, mfLocalSliderValue, Time.deltaTime );
			lTempScore = Mathf.MoveTowards( lTempScore, 1, Time.deltaTime*2 );
			_CurScoreSlider.value 	= lTempValue;
			_CurScoreText.text 		= ( (int) ( miCurrentScore * lTempScore ) ).ToString();
			yield return null;
		}
		
		// Uses >= because a new best already sits in slot 0 and equals miTopScore. A tie with the
		// old best also shows the effect; a score of 0 never does.
		if( miCurrentScore >= miTopScore && miCurrentScore > 0 ) {
			_CurScoreTitleText.text = "New Hi Score";
			_NewHighScoreEffect.Play();
		}
		_CurScoreText.text = miCurrentScore.ToString();
		StopCoroutine("RunLocalSlider");
	}
	
	float GlobalSliderData() {
		float	lSliderValue		= (float)miCurrentScore / (float)miGlobalHighScore;
		float	lHighScorePercent	= (float)miFriendsHighScore / (float)miGlobalHighScore;
		
		return lSliderValue;
	}
	
	void GetGlobalScores( int pScore ) {
		miGlobalHighScore = pScore;
	}
	
	void GetFriendsHighScore( int pScore ) {
		miFriendsHighScore = pScore;
	}
	
	void EnableAnyOneAtDailySpinPanel() {
		// With spins saved, only option 0 is shown. Otherwise, if upgrades are available, only
		// option 1 is shown. If neither, options 0 and 2 are shown.
		if( PlayerPrefs.GetInt("NumberOfSpins") > 0) {
			_OptionsObject[0].SetActive(true);
			_OptionsObject[1].SetActive(false);
			_OptionsObject[2].SetActive(false);
		}else if(UpgradeManager.Instance.UpgradeAvailable() > 0) {
			_OptionsObject[0].SetActive(false);
			_OptionsObject[1].SetActive(true);
			_OptionsObject[2].SetActive(false);
		}else {
			_OptionsObject[0].SetActive(true);
			_OptionsObject[1].SetActive(false);
			_OptionsObject[2].SetActive(true);
		}
	}
	
	#endregion
	#region CALLBACK_FUNCTIONS
	
	public void OnEntryAnimationCompleted() {
	}
	
	public void OnExitAnimationCompleted() {
		// Finishing the exit animation also goes through ShowFullAds, which does nothing until
		// some button has been tapped.
		ShowFullAds();
	}
	
	private void ShowFullAds()
	{
		// Saves the main menu as the screen DummyMenuManager opens next, then loads a scene only
		// for Home or Retry. Any other stored button just sets the key.
		if(mSelectedItem != null)
		{
			PlayerPrefs.SetString(CommonData._ScreenToLoad,"MainMenuUIItemsManager");

			if(mSelectedItem.name == "HomeBtn") 		{			Application.LoadLevel("MainMenu");			}
			else if(mSelectedItem.name == "RetryBtn") {	Application.LoadLevel("GameScene");	}
		}
	}
	
	#endregion
	
	#region ADMOB_FUNCTIONS
	void Addcoins( int pCoins ) {
		// A missing total starts from 100, the same seeding as the spin screen.
		int lcurCoinCount = 100;
		
		if( PlayerPrefs.HasKey( CommonData._TotalCoins )) {
			lcurCoinCount = PlayerPrefs.GetInt( CommonData._TotalCoins);
			PlayerPrefs.SetInt( CommonData._TotalCoins, lcurCoinCount + pCoins );
		}else {
			PlayerPrefs.SetInt( CommonData._TotalCoins, lcurCoinCount + pCoins  );
		}
		this._TotalCoinText.text = string.Empty + ( lcurCoinCount + pCoins );
	}
	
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
			// Ids "1" and "3" both pay _CoinsForVideoAd. Id "2" stores a multiplier count of 2,
			// which WaitTillEOF also treats as a pending 2X. Id "4" adds a saved spin and shows
			// options 0 and 2.
			switch(requestedId)
			{
				case ("1"):	//Claim Free Coins !!!
				{
					Addcoins( InGameConditions.Instance._CoinsForVideoAd );
					break;
				}
				case ("2"):	//Activate 2X Coins
				{
					PlayerPrefs.SetInt("AdditionalMultiplierCount",2);
					_VideoAdDoubleCoins.SetActive(false);
					_DoubleCoinsText.text = "You will get \n2X Coins \nin Next Run";
					break;
				}
				case ("3"):	//Claim Free Coins !!!
				{
					Addcoins( InGameConditions.Instance._CoinsForVideoAd );
					break;
				}
				case ("4"):	//Earn Daily Spin !!!
				{
					PlayerPrefs.SetInt( "NumberOfSpins",PlayerPrefs.GetInt("NumberOfSpins")+1 );
					_OptionsObject[0].SetActive(true);
					_OptionsObject[1].SetActive(false);
					_OptionsObject[2].SetActive(true);
					break;
				}
			}
		}
	}
	
	#endregion
}

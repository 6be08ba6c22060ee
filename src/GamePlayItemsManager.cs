/*
 * Runs the in-game HUD. It shows score and coins, a power-up timer slider with one icon per
 * power-up type, and head-start and wings actions that use a stored count or cost 200 coins. Awake
 * registers the component as Instance, as GamePlayStats._StatsInterface and as
 * GamePlayVariables._GamePlayItemsManager, so gameplay code can push score, coins and power-up
 * progress here. Update redraws score and coins from GamePlayVariables every frame, and once
 * EnablePauseButton(true) has run it also watches for double taps and Escape. Pause sets
 * _SubScreen to ePause, loads the pause screen and stops time, and Resume or Continue set it back
 * to eNone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayItemsManager : ItemsManager , GamePlayStatsUpdateInterface {

	/// <summary>
	/// Backing field for Instance, assigned in Awake; if several of these wake, the last one to
	/// wake is kept.
	/// </summary>
	private static GamePlayItemsManager mInstance; 

	public TutorialUIItemsManager _TutorialManager;
	/// <summary>
	/// Power-up icons selected by index in EnablePowerUpImage; SetPowerUpActive passes indices 0 to
	/// 5, one per power-up type.
	/// </summary>
	public Image[] 	_SliderImage;
	public Button   _PauseButton;
	public GameObject _HeadStartButtonObj;
	public GameObject _WingsButtonObj;
	public GameObject _WingsCountObj;
	public GameObject _CoinBGobj;

	public TutorialImages menumTutorialImages ; 

	public Slider 	_PowerUpSlider;
	public Text 	_ScoreText;
	public Text 	_CoinText;
	
	public Text 	_WingsCountText;
	public Text 	_HeadStartText;

	public Text 	_WingsValue;
	public Text 	_HeadStartValue;

	public Text _WingsCountObjText;

	public Player	_Player;
	/// <summary>
	/// Compared with the squared pixel distance between press and release; a release within it
	/// counts as a tap. For example, a value of 100 accepts movements up to 10 pixels.
	/// </summary>
	public float	_Sensitivity;

	/// <summary>
	/// Holds ePause while the pause screen is open; CheckMouseInput and PauseItemsManager.Update
	/// both read it.
	/// </summary>
	public SubScreen _SubScreen;
	public bool _RevivedUsingVideoAd;
	public GameObject _PowerUpPanel;

	/// <summary>
	/// Running total for this run; AddScore copies it into GamePlayVariables._PlayerScore, which is
	/// the value Update displays.
	/// </summary>
	private int 	mScore;
	private int 	mCoins;
	private bool 	mbPowerUpActive;
	/// <summary>
	/// Set by EnablePauseButton and checked in Update before CheckMouseInput runs.
	/// </summary>
	private bool	mbCanUseDoubleTap;
	/// <summary>
	/// Seconds since the first tap of a pending double tap; it resets once it reaches
	/// mfDoubleTapDuration, which OnEnable sets to 0.5.
	/// </summary>
	private	float 	mfCount;
	private	float 	mfDoubleTapDuration;
	private Vector3	tvBeginPos;
	/// <summary>
	/// Taps counted inside the current window; the second tap uses a wing.
	/// </summary>
	private int		miTapCount;

	/// <summary>
	/// These starting values are replaced from PlayerPrefs by UpdatePowerUpCount in OnEnable.
	/// </summary>
	private int miWingsCount = 10;
	private int miHeadStartCount = 10;

	public  static GamePlayItemsManager Instance{
		get{
			return mInstance;
		}
	}
	
	/// <summary>
	/// The slider is shown or hidden only when the active state changes, and then the icon is
	/// chosen. The indices do not follow enum order: DoubleJump uses 3 and Invincibility uses 2.
	/// None leaves the icons as they were.
	/// </summary>
	public void SetPowerUpActive( ePowerUpType pPowerUpType , bool pState ){
		if( mbPowerUpActive != pState ){
			mbPowerUpActive = pState;
			_PowerUpSlider.gameObject.SetActive( mbPowerUpActive );
		}
		if (pPowerUpType == ePowerUpType.PowerUp_2X) {
			EnablePowerUpImage (0);
		}
		else if (pPowerUpType == ePowerUpType.PowerUp_Butterfly) {
			EnablePowerUpImage (1);
		}
		else if (pPowerUpType == ePowerUpType.PowerUp_DoubleJump) {
			EnablePowerUpImage (3);
		}
		else if (pPowerUpType == ePowerUpType.PowerUp_Invincibility) {
			EnablePowerUpImage (2);
		}
		else if (pPowerUpType == ePowerUpType.PowerUp_Treasure) {
			EnablePowerUpImage (4);
		}
		else if (pPowerUpType == ePowerUpType.PowerUp_Wings) {
			EnablePowerUpImage (5);
		}
		else if (pPowerUpType == ePowerUpType.None) {

		}
	}

	/// <summary>
	/// The slider drains as the power-up runs; a pPercentage of 0.25 gives a value of 0.75.
	/// </summary>
	public void SetPowerUpCompletion( float pPercentage ){
		_PowerUpSlider.value	=	1 - pPercentage;
	}
	
	/// <summary>
	/// _PlayerRewardScore grows by the same amount, but it is added to rather than overwritten, so
	/// it is tracked separately from mScore.
	/// </summary>
	public void AddScore( int pScoreAdded ){
		mScore	+=	pScoreAdded;
		GamePlayVariables._PlayerScore	=	mScore;
		GamePlayVariables._PlayerRewardScore	+=	pScoreAdded;
	}
	
	/// <summary>
	/// Each pickup keeps the coin background visible for 10 seconds after the latest pickup.
	/// Counter counts Delay coroutines still waiting. Pickups at t=0 and t=4 raise it to 2; it
	/// drops to 1 at t=10 and to 0 at t=14, when the background hides.
	/// </summary>
	public void AddCoin( int pCoinAdded ){
		mCoins	+=	pCoinAdded;
		GamePlayVariables._PlayerCoins	=	mCoins;
		_CoinBGobj.SetActive (true);
		Counter++;
		StartCoroutine ("Delay");
	}
	
	IEnumerator Delay(){
		// WaitForSeconds uses scaled time, so the countdown halts while Pause has timeScale at 0.
		yield return new WaitForSeconds(10.0f);
		Counter--;
		if (Counter == 0) {
			_CoinBGobj.SetActive(false);
		}
	}

	/// <summary>
	/// Number of Delay coroutines still waiting; shared by AddCoin and Delay.
	/// </summary>
	int Counter;
	
	public void SetScore( int pScore ){
		_ScoreText.text	=	string.Empty + pScore;
	}
	
	public void SetCoin( int pCoins ){
		_CoinText.text	=	string.Empty + pCoins;
	}
	/// <summary>
	/// Registers itself again if GamePlayVariables lost the reference. The text is taken from
	/// GamePlayVariables, not from mScore or mCoins.
	/// </summary>
	void Update(){

		if (GamePlayVariables._GamePlayItemsManager == null) {
			GamePlayVariables._GamePlayItemsManager = this;
		}

		SetScore (GamePlayVariables._PlayerScore);
		SetCoin (GamePlayVariables._PlayerCoins);
		if (mbCanUseDoubleTap) {
			CheckMouseInput ();
		}
	
	}

	/// <summary>
	/// CommonData._MenuScene stays false while this object exists; OnDestroy sets it back to true.
	/// </summary>
	private void Awake(){
		mInstance		=	this;
		GamePlayStats._StatsInterface	=	this;
		GamePlayVariables._GamePlayItemsManager = this;
		CommonData._MenuScene = false;
	}
	
	/// <summary>
	/// UpdatePowerUpCount must run before the text update and EnablePowerUpButtons, because
	/// ChangeButtonText reads miHeadStartCount. The pause button and double tap stay off until
	/// EnablePauseButton(true) is called.
	/// </summary>
	public override void OnEnable()	{
		base.OnEnable();

		ScreemManagersHandler.Instance.LoadScreenFromAnotherManager (1, "TutorialUIItemsManager");
		
		EnablePauseButton (	false	);
		UpdatePowerUpCount ();
		UpdatePowerUpCountText ();
		EnablePowerUpButtons ();
		
		mfDoubleTapDuration	=	0.5f;
		
		_SubScreen	=	SubScreen.eNone;
	}
	
	public override void Close(){
		base.Close();
	}
	
	public override void OnDisable(){
		base.OnDisable();

	}
	
	public override void EnableUIInteractions(){
		base.EnableUIInteractions();


	}
	
	public override void DisableUIInteractions(){
		base.DisableUIInteractions();
	}
	
	/// <summary>
	/// The back button pauses in the same way as the pause button.
	/// </summary>
	public override void OnBackButtonPressed(){
		base.OnBackButtonPressed();

		GameHandler.Instance.SetState (eGameState.Pause);
		Pause ();
	}
	
	/// <summary>
	/// Acts only when the screen is Settled and dispatches on the GameObject name. HeadStartBtn and
	/// HeadStart take the same path. Wings uses a wing, while WingsBtn only buys one into stock.
	/// </summary>
	public override void OnSelectedEvent( GameObject pObject ){
		if (State	==	eUI_ITEMS_MANAGER_STATE.Settled) {
			base.OnSelectedEvent (	pObject		);

			if (pObject.name	==	"PauseBtn") {
				GameHandler.Instance.SetState (eGameState.Pause);
				Pause ();
			} else if (pObject.name	==	"HeadStartBtn") {
				// With no stock, a head start costs 200 coins from the saved total. For example,
				// 250 coins leaves 50 and activates it. Below 200, nothing activates and the empty
				// counts turn red.
				if( miHeadStartCount <= 0	){
					int liTotalCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
					if( liTotalCoins >= 200	){
						liTotalCoins -= 200;
						PlayerPrefs.SetInt(CommonData._TotalCoins, liTotalCoins);
						GamePlayVariables._Player.ActivateHeadStart();
						DisablePowerUpImages();
					}
					else{
						ChangePowerUpImagesTextColor();
					}
				}
				else{
					// The count is decremented and saved to PlayerPrefs before activation, so the
					// used charge persists.
					miHeadStartCount--;
					SetPowerUpCount();
					UpdatePowerUpCountText();
					GamePlayVariables._Player.ActivateHeadStart();
					DisablePowerUpImages();
				}
			} else if (pObject.name	==	"WingsBtn") {
				OnAddWingsPowerUp ();
			} else if (pObject.name ==  "Wings") {
				if( miWingsCount <= 0	){
					int liTotalCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
					if( liTotalCoins >= 200	){
						liTotalCoins -= 200;
						PlayerPrefs.SetInt(CommonData._TotalCoins, liTotalCoins);
						GamePlayVariables._Player.ActivateWings();
						DisablePowerUpImages();
					}
					else{
						ChangePowerUpImagesTextColor();
					}
				}
				else{
					miWingsCount--;
					SetPowerUpCount();
					UpdatePowerUpCountText();
					GamePlayVariables._Player.ActivateWings();
					DisablePowerUpImages();
				}
			}
			else if (pObject.name ==  "HeadStart") {

				if( miHeadStartCount <= 0	){
					int liTotalCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
					if( liTotalCoins >= 200	){
						liTotalCoins -= 200;
						PlayerPrefs.SetInt(CommonData._TotalCoins, liTotalCoins);
						GamePlayVariables._Player.ActivateHeadStart();
						DisablePowerUpImages();
					}
					else{
						ChangePowerUpImagesTextColor();
					}
				}
				else{
					miHeadStartCount--;
					SetPowerUpCount();
					UpdatePowerUpCountText();
					GamePlayVariables._Player.ActivateHeadStart();
					DisablePowerUpImages();
				}
			}
		}
	}

	/// <summary>
	/// Buys one wing into stock for 200 coins without activating it, and turns the wings counter
	/// text white again. With fewer than 200 coins nothing happens.
	/// </summary>
	private void OnAddWingsPowerUp(){
		int liTotalCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
		if (liTotalCoins >= 200) {
			liTotalCoins -= 200;
			miWingsCount ++;
			PlayerPrefs.SetInt (CommonData._TotalCoins, liTotalCoins);
			SetPowerUpCount ();
			UpdatePowerUpCountText ();
			ChangeWingsCountObjColorToRed (false);
		}
	}

	public override void OnEntryAnimationCompleted(){
		base.OnEntryAnimationCompleted ();
	}
	
	public override void OnExitAnimationCompleted(){
		base.OnExitAnimationCompleted ();
	}

	/// <summary>
	/// Runs only while no sub-screen is open. The tap timer runs only after a first tap, and if no
	/// second tap comes within mfDoubleTapDuration the count resets. The press position is stored
	/// on mouse down and compared on release.
	/// </summary>
	private void CheckMouseInput(){
		if (Instance._SubScreen == SubScreen.eNone) {
			if( miTapCount	>	0	){
				mfCount					+=	Time.deltaTime;
				
				if( mfCount	>=	mfDoubleTapDuration	){
					mfCount			=	0;
					miTapCount		=	0;
				}
			}
			
			// PauseItemsManager.Update reacts to Escape only once _SubScreen is ePause, so one
			// press here opens the pause screen and a later press closes it.
			if (Input.GetKeyDown(KeyCode.Escape)){
				GameHandler.Instance.SetState (eGameState.Pause);
				Pause ();
			}
			
			
			if (Input.GetMouseButtonDown ( 0	))	{
				tvBeginPos	=	Input.mousePosition;
			}
			
			if (Input.GetMouseButtonUp ( 0	))	{
				Vector3 lvEndPos = Input.mousePosition;
				// The squared length is compared directly with _Sensitivity, with no square root
				// taken.
				Vector3 lvSwipe = tvBeginPos - lvEndPos;
				if (lvSwipe.sqrMagnitude	<=	_Sensitivity) {
					miTapCount++;
					
					// A second tap inside the window uses a wing under the same stock-or-200-coins
					// rule as the Wings button.
					if (miTapCount >= 2) {
						miTapCount		=	0;
						mfCount			=	0;
						if( miWingsCount <= 0	){
							int liTotalCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
							if( liTotalCoins >= 200	){
								liTotalCoins -= 200;
								PlayerPrefs.SetInt(CommonData._TotalCoins, liTotalCoins);
								GamePlayVariables._Player.ActivateWings();
								DisablePowerUpImages();
							}
							else{
								ChangePowerUpImagesTextColor();
							}
						}
						else{
							miWingsCount--;
							SetPowerUpCount();
							UpdatePowerUpCountText();
							GamePlayVariables._Player.ActivateWings();
							DisablePowerUpImages();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Setting timeScale to 0 also halts the scaled-time coroutines Delay, StartWithDelay and
	/// DisableAfterSomeTime until Resume.
	/// </summary>
	private void Pause(){
		
		_SubScreen		=	SubScreen.ePause;
		Debug.Log ("Pause Button clicked");
		DisableUIInteractions();
		ScreemManagersHandler.Instance.LoadScreenFromAnotherManager( 1 , "PauseScreenManager" );
		Time.timeScale	=	0.0f;

	}

	/// <summary>
	/// Restores time, input and the game state; the counterpart of Pause.
	/// </summary>
	public void Resume(){
		_SubScreen	=	SubScreen.eNone;
		Time.timeScale = 1.0f;
		EnableUIInteractions();
		GameHandler.Instance.SetState (eGameState.Resume);
	}
	
	/// <summary>
	/// Unlike Resume, this leaves Time.timeScale and the GameHandler state as they are.
	/// </summary>
	public void Continue(){
		_SubScreen	=	SubScreen.eNone;
		EnableUIInteractions();
	}
	
	public void LoadGameOverScreen(){
		_ScreenManager.LoadScreen ("GameOverUIItemsManager");
	}
	
	/// <summary>
	/// Interactions stay disabled until Resume or Continue enables them again.
	/// </summary>
	public void LoadRevivePopUp(){
		DisableUIInteractions ();
		ScreemManagersHandler.Instance.LoadScreenFromAnotherManager (1, "ReviveScreenManager");
	}
	
	/// <summary>
	/// Showing the button also enables double tap and shows the wings counter after 5 seconds.
	/// Hiding it hides the counter immediately.
	/// </summary>
	public void EnablePauseButton(	bool	pBool	){
		_PauseButton.gameObject.SetActive (pBool);
		if( pBool	== true	){
			StartCoroutine( "StartWithDelay" );
		}
		else{
			_WingsCountObj.SetActive( pBool );
		}
		mbCanUseDoubleTap	=	pBool;
	}
	
	IEnumerator StartWithDelay(){
		yield return new WaitForSeconds(5.0f);
		_WingsCountObj.SetActive(true);
	}
	
	/// <summary>
	/// Undoes the registrations made in Awake.
	/// </summary>
	private void OnDestroy(){
		GamePlayStats._StatsInterface	=	null;
		CommonData._MenuScene = true;
	}

	/// <summary>
	/// Turns on only the icon at pInt; an index outside the array turns every icon off.
	/// </summary>
	private void EnablePowerUpImage(int pInt){
		for (int i = 0; i < _SliderImage.Length; i++) {
			if (i == pInt) {
				_SliderImage[i].gameObject.SetActive(true);
			}
			else{
				_SliderImage[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The head-start and wings buttons are shown only when the tutorial key exists and equals 0,
	/// and then they hide after 5 seconds. In every other case they hide at once.
	/// </summary>
	private void EnablePowerUpButtons(){
		if( PlayerPrefs.HasKey(CommonData._Tutorial)	){
			if( PlayerPrefs.GetInt (CommonData._Tutorial) == 0	){
				ChangeButtonText();
				StartCoroutine(	"DisableAfterSomeTime" );
			}
			else{
				_HeadStartButtonObj.SetActive( false );
				_WingsButtonObj.SetActive( false );
			}
		}
		else{
			_HeadStartButtonObj.SetActive( false );
			_WingsButtonObj.SetActive( false );
		}
	}
	/// <summary>
	/// The wings button always shows its price. The head-start button shows "USE" while stock
	/// remains.
	/// </summary>
	private void ChangeButtonText(){
		_WingsValue.text = "200";

		if (miHeadStartCount <= 0) {
			_HeadStartValue.text = "200";
		} else {
			_HeadStartValue.text = "USE";
		}
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with no stock.
	/// </summary>
	private void UpdatePowerUpCount(){
		miWingsCount = PlayerPrefs.GetInt (CommonData._WingsCount);
		miHeadStartCount = PlayerPrefs.GetInt (CommonData._HeadStartCount);
	}

	/// <summary>
	/// Writes both counts, even when only one of them changed.
	/// </summary>
	private void SetPowerUpCount(){
		PlayerPrefs.SetInt (CommonData._WingsCount, miWingsCount);
		PlayerPrefs.SetInt (CommonData._HeadStartCount, miHeadStartCount);
	}

	private void UpdatePowerUpCountText(){
		_WingsCountText.text = miWingsCount + string.Empty;
		_HeadStartText.text = miHeadStartCount + string.Empty;
		_WingsCountObjText.text = miWingsCount + string.Empty;
	}

	IEnumerator DisableAfterSomeTime(){
		yield return new WaitForSeconds(5.0f);
		DisablePowerUpImages();
	}

	private void DisablePowerUpImages(){
		_HeadStartButtonObj.SetActive (false );
		_WingsButtonObj.SetActive (false);
	}

	/// <summary>
	/// Turns empty counts red; only the wings counter text is set back to white, by
	/// OnAddWingsPowerUp.
	/// </summary>
	private void ChangePowerUpImagesTextColor(){
		if (miWingsCount <= 0) {
			_WingsCountText.color = Color.red;
			ChangeWingsCountObjColorToRed (true);
		}
		if (miHeadStartCount <= 0) {
			_HeadStartText.color = Color.red;
		}
	}

	private void ChangeWingsCountObjColorToRed( bool pBool){
		if (pBool) {
			_WingsCountObjText.color = Color.red;
		} else {
			_WingsCountObjText.color = Color.white;
		}
	}
}

/*
 * Runs the game-over screen. OnEnable shows the friends leaderboard tab, the saved character and
 * this run's coins. It then merges the run's score into a saved four-entry high score table, sets
 * the "your score" or "new highscore" labels, and adds the run's coins to the saved coin total.
 * Clicks reach OnSelectedEvent and are handled only while the base State is Settled. Most clicks
 * load another scene, and some first store a screen name under CommonData._ScreenToLoad. Update
 * counts the local slider and score text upward each frame while mfTempValue is below
 * mfLocalSliderValue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameOverItemsManager : ItemsManager {
    public GameObject[] _CharacterArr;
    public Text mScoreText;
    public Text _CoinText;
    public Text _lCurrentScoreText;
    public Text _lYourScoreText;
    public Text _lTopScoreText;

    public Text _gCurrentScoreText;
    public Text _gYourScoreText;
    public Text _gFriendsHighScore, _GlobalHighScoreText;

    public RawImage _YourImage, _FriendsImage,_TopScorerImage;

    public GameObject[] _DailySpinObjs;
    public GameObject _FriendsContent, _GlobalContent;
    public GameObject _GoogleSignInObj,_FriendsBtnImg,_GlobalBtnImg;
    public Slider _LocalScoreSlider, _GlobalScoreSlider1, _GlobalScoreSlider2;
    
    /// <summary>
    /// miCurrentScore is set by CalculateHighScore. miTopScore mirrors the best saved score
    /// whenever that score is nonzero.
    /// </summary>
    int miCurrentScore;
    int miTopScore;
    /// <summary>
    /// SetPlayerprefValues raises miGlobalHighScore so that it is never below miTopScore.
    /// </summary>
    int miGlobalHighScore;
    int miFriendsHighScore;
    float mfLocalSliderValue;
    float mfGlobalSliderValue;
    float mfTempValue;
    
    string _Message = "Loaded Game Over";

	public Texture2D _DefaultImageTexture;
	
	bool mbGoogleSignedIn;
	bool mbIsLocalScore = true;

    public List<LocalLeaderBoardDetails> _LocalLeaderBoardScores = new List<LocalLeaderBoardDetails>();
    public List<GlobalLeaderBoardDetails> _GlobalLeaderBoardScores = new List<GlobalLeaderBoardDetails>();


    /// <summary>
    /// Four slots kept in descending order and stored under the keys "HighScore0" to "HighScore3".
    /// Slot 0 is the best score.
    /// </summary>
    [SerializeField]
    int[] LocalHighScore = new int[4];
    [SerializeField]
    int[] GlobalHighScore = new int[4];

    public Text _PreLoginText;

    public Button _FriendButton;
    public Button _GlobalButton;
    public Text[] HighScoreText;
	
	void Awake(){
    }

	public override void OnEnable()
	{
		base.OnEnable();
		
        // The key is reset to 0 on every enable, so the screen always opens on the friends tab.
        // ChangeLeaderBoard reads the key to pick which tab image to show.
        PlayerPrefs.SetInt("IsPublic" , 0);
        ChangeLeaderBoard();
		mfTempValue = 0;
		DisplayCharacter();
		DisplayScore();
		CheckHighScore(GamePlayVariables._PlayerScore);
		
		
		EnableAnyOneAtDailySpinPanel();
		// This must run after CheckHighScore, because it compares the run's score against the
		// HighScore0 value that CheckHighScore has just rewritten.
		NewHighScoreTextDisplay();
        SetCoinText();
        
        _Message = "Get Social Leader board";
       
	}
    
	
	public override void Close()
	{	
		base.Close();   
	}

    public override void OnDisable()
    {
        base.OnDisable();
    }
	

	public override void EnableUIInteractions()
	{
		base.EnableUIInteractions();
	}

	public override void DisableUIInteractions()
	{
		base.DisableUIInteractions();
	}
	

	
	
	public override void OnBackButtonPressed()
	{
		base.OnBackButtonPressed();
        Application.LoadLevel("MainMenu");
	}

	

	public override void OnSelectedEvent(GameObject pObject)
	{
		// Clicks are ignored unless the base manager's State is Settled.
		if(State == eUI_ITEMS_MANAGER_STATE.Settled)
			{
				base.OnSelectedEvent(pObject);
				string lName = pObject.name;

			    // The action is chosen by the clicked GameObject's name. Names not listed here,
			    // and the cases with empty bodies, do nothing beyond the base handler.
			    switch(lName)
			    {	
                    case "RetryBtn":
				        Application.LoadLevel("GameScene");
				    break;
                    case "WatchVideoBtn":

                    break;
                    case "CoinNoBtn":
				        // The store screen name is saved before MainMenu loads. PowerUpBtn and
				        // SpinBtn use the same pattern with their own screen names.
				        PlayerPrefs.SetString(CommonData._ScreenToLoad,"StoreScreenUIItemsManager");
				        Application.LoadLevel("MainMenu");
				    break;
				    case "AchievementsBtn":

				    break;
				    case "HomeBtn":
				        Application.LoadLevel("MainMenu");
				    break;
				    case "PowerUpBtn":
				        PlayerPrefs.SetString(CommonData._ScreenToLoad,"UpgradesScreenUIItemsManager");
				        Application.LoadLevel("MainMenu");
				    break;
                    case "CoinBtn":
                        Debug.Log("coin Btn Clicked");
                    break;
				    case "SpinBtn":
				        PlayerPrefs.SetString(CommonData._ScreenToLoad,"FreeSpinUIItemsMangaer");
				        Application.LoadLevel("MainMenu");
				    break;
                    case "GoogleBtn":
				        Debug.Log("google button clicked");
				    break;
                    case "GlobalBtn":

                        // The tab choice goes through PlayerPrefs so that ChangeLeaderBoard can
                        // read it. Only the tab images change; the content panels stay as they
                        // were.
                        PlayerPrefs.SetInt("IsPublic", 1);
                        ChangeLeaderBoard();
                        _Message = "Get Global Leader board";
                        
                    break;
                    case "FriendsBtn":
                        PlayerPrefs.SetInt("IsPublic", 0);
                        ChangeLeaderBoard();
                        _Message = "Get Social Leader board";
                    break;
			    }
			}	
	}
	
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
		
		// The slider advances 0.01 per frame. For example, reaching 0.5 takes 50 frames. The text
		// shows mfTempValue*miTopScore, so at 0.3 with a top score of 1000 it reads 300.
		if(mfTempValue < mfLocalSliderValue)
		{
			mfTempValue+=0.01f;
			_LocalScoreSlider.value = mfTempValue;
			_lCurrentScoreText.text = (int)(mfTempValue*miTopScore)+"";
			
		}else{
			// Once the animation ends, or if it never starts, the exact current score is shown.
			_lCurrentScoreText.text = miCurrentScore+"";
			
		}
		
    }

	
    void GoogleAuthenticateCallback(bool pSuccess)
    {
    }

    void ChangeLeaderBoard()
    {
        if (PlayerPrefs.GetInt("IsPublic") == 1)
        {
            _GlobalBtnImg.SetActive(true);
            _FriendsBtnImg.SetActive(false);
        }
        else
        {
            _GlobalBtnImg.SetActive(false);
            _FriendsBtnImg.SetActive(true);
        }
    }

    void SetCoinText()
    {
        // The total starts from 100 only when no coin total has been saved. For example, a first
        // run earning 25 coins stores 125, and later runs add their coins to the stored total.
        int lCoins = 100;
        if (PlayerPrefs.HasKey(CommonData._TotalCoins))
        {
             lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins) + GamePlayVariables._PlayerCoins;
            PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins);
        }
        else
        {
            lCoins += GamePlayVariables._PlayerCoins;
            PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins);
        }
        _CoinText.text = string.Empty + lCoins;
    }

    void DisplayScore()
    {
        mScoreText.text = "" + GamePlayVariables._PlayerCoins; 
    }
    void DisplayCharacter()
    {
        // A missing key reads as 0, so the first character is shown. Only the matching index is
        // activated, so an out-of-range value hides every character.
        int lSelectedChar = PlayerPrefs.GetInt("CharacterSelected");
        for (int i = 0; i < _CharacterArr.Length; i++)
        {
            if (i == lSelectedChar)
            {
                _CharacterArr[i].SetActive(true);
            }
            else
            {
                _CharacterArr[i].SetActive(false);
            }
        }
    }
	
	void PositionSlider()
	{
		_LocalScoreSlider.value = mfLocalSliderValue; 
		_lCurrentScoreText.text = miCurrentScore+"";
		
		
		_GlobalScoreSlider1.value = mfGlobalSliderValue; 
		_GlobalScoreSlider2.value = (float)miFriendsHighScore/miGlobalHighScore; 

        _gFriendsHighScore.text = miFriendsHighScore + "";
		_gCurrentScoreText.text = miCurrentScore+"";
	}

    /// <summary>
    /// Order matters here: load the saved table, insert the score, save the table back, then choose
    /// between the friends panel and the sign-in object.
    /// </summary>
    void CheckHighScore(int pValue)
    {
        GetPlayerprefValues();

        CalculateHighScore(pValue);

        SetPlayerprefValues();
        DisplayFriendsHighScore();
    }

    void GetPlayerprefValues()
    {
        for (int i = 0; i < LocalHighScore.Length; i++)
        {
            // Missing keys read as 0, so a fresh install starts with four zero entries.
            LocalHighScore[i] = PlayerPrefs.GetInt("HighScore" + i);
        }
    }

    void SetPlayerprefValues()
    {
        for (int i = 0; i < LocalHighScore.Length; i++)
        {
            PlayerPrefs.SetInt("HighScore" + i, LocalHighScore[i]);
        }

        // A zero top slot leaves miTopScore and miGlobalHighScore unchanged.
        if (LocalHighScore[0] != 0)
        {
            miTopScore = LocalHighScore[0];

            if(miGlobalHighScore < miTopScore)
            {
                miGlobalHighScore = miTopScore;
            }
        }
    }

    void NewHighScoreTextDisplay()
    {
        // The table already holds this run's score, so the difference is never negative. With a
        // top score of 500, a run of 300 gives 200 and the label reads "your score". A run of 600
        // or 500 gives 0 and the label reads "new highscore", so ties count as new highs.
        int lCheckNewScore = PlayerPrefs.GetInt("HighScore0") - GamePlayVariables._PlayerScore;

        if (lCheckNewScore > 0)
        {
            _lYourScoreText.text = "your score";
            _gYourScoreText.text = "your score";
        }
        else
        {
            _lYourScoreText.text = "new highscore";
            _gYourScoreText.text = "new highscore";
        }
    }


    void DisplayFriendsHighScore()
{
        // When signed in, the friends content is shown. Otherwise both content panels are hidden
        // and the sign-in object is shown instead.
        if (mbGoogleSignedIn)
        {

            _GlobalContent.SetActive(false);
            _FriendsContent.SetActive(true);
            _GoogleSignInObj.SetActive(false);
        }
        else
        {
            _GlobalContent.SetActive(false);
            _FriendsContent.SetActive(false);
            _GoogleSignInObj.SetActive(true);
        }
}

    void DisplayGlobalHighScore()
    {
            if (mbGoogleSignedIn)
            {
                _GlobalContent.SetActive(true);
                _FriendsContent.SetActive(false);
                _GoogleSignInObj.SetActive(false);
                
            }
            else
            {
                _GlobalContent.SetActive(false);
                _FriendsContent.SetActive(false);
                _GoogleSignInObj.SetActive(true);
            }
    }

    /// <summary>
    /// The score goes into the first slot it equals or beats. Lower entries shift down one place
    /// and the last entry drops off. For example, [500,300,200,100] with a score of 250 finds i=2,
    /// copies 200 into slot 3, then writes 250, giving [500,300,250,200]. A score below every slot
    /// leaves the table unchanged.
    /// </summary>
    void CalculateHighScore(int pScore)
    {
        miCurrentScore = pScore;
        for (int i = 0; i < LocalHighScore.Length; i++)
        {
            if (pScore >= LocalHighScore[i])
            {
                for (int j = LocalHighScore.Length - 1; j >= 0; j--)
                {
                    if (j > i)
                    {
                        LocalHighScore[j] = LocalHighScore[j - 1];
                    }
                    else
                    {
                        LocalHighScore[i] = pScore;
                        break;
                    }
                }
                break;
            }
        }
    }
    void EnableAnyOneAtDailySpinPanel()
    {
        // lActive is always 0, so the first of the two objects is shown and the second is hidden.
        // _DailySpinObjs needs at least two elements.
        int lActive = 0;
        for (int i = 0; i < 2; i++)
        {
            if (i == lActive)
            {
                _DailySpinObjs[i].SetActive(true);
            }
            else
            {
                _DailySpinObjs[i].SetActive(false);
            }
        }
    }

  

    public override void OnEntryAnimationCompleted()
    {
        base.OnEntryAnimationCompleted();
        


    }

    public override void OnExitAnimationCompleted()
    {
        base.OnExitAnimationCompleted();
    }
}

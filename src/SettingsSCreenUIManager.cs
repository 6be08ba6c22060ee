/*
 * Drives the settings screen. It toggles music mute, sound-effect mute and a tutorial flag, all
 * stored in PlayerPrefs. Each toggle is mirrored by an indicator object that is active when that
 * feature is on. Awake seeds default values, and every OnEnable re-syncs the indicators from the
 * saved values and refreshes the coin label. The mute values live under the volume key plus
 * "Mute", where 1 means muted. The remaining buttons only ask _ScreenManager to load other
 * screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsSCreenUIManager : ItemsManager
{
    #region Private Variables

    #endregion Private Variables
    #region Public Variables

    /// <summary>
    /// Active while music is unmuted. ChangeMusicStatus and CheckStatus keep it in step with the
    /// saved mute value.
    /// </summary>
    public GameObject _MusicOnImageObj;
    public GameObject _SFXOnImageObj;
    public GameObject _TutorialOnImageObj;
    public GameObject _googleSignOutImgObj;

    public Text _CoinText;
    #endregion PublicVariables
    #region Screen States

    private void Awake()
    {
        // Awake runs before the first OnEnable, so the defaults exist before CheckStatus reads
        // anything.
        AssignPrefs();
    }
    public override void OnEnable()
    {
        base.OnEnable();
        CheckStatus();
        SetCoinText();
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
        // Going back always returns to the main menu, the same as the BackBtn case.
        _ScreenManager.LoadScreen("MainMenuUIItemsManager");
    }

    #endregion Screen States

    #region Input Related

    public override void OnSelectedEvent(GameObject pObject)
    {
        // if input has already been served for the day
        // ignore any future inputs untill screen is active
        if (State != eUI_ITEMS_MANAGER_STATE.Settled)
            return;

        base.OnSelectedEvent(pObject);


        switch (pObject.name)
        {
            case "MusicBtn":
                {
                    ChangeMusicStatus();
                    break;
                }

            case "SFXBtn":
                {
                    ChangeSoundStatus();
                    break;
                }
            case "TutorialBtn":
                {
                    ChangeTutorialStatus();
                    break;
                }
           
            // main manu Buttons
            case "BackBtn":
                {
                    _ScreenManager.LoadScreen("MainMenuUIItemsManager");
                    break;
                }
            case "AchievementsBtn":
                {
                    // Only this navigation case switches off interactions before loading the next
                    // screen.
                    DisableUIInteractions();
                    _ScreenManager.LoadScreen("MissionsScreenUIItemsManager");
                    break;
                }
            case "LeaderBoardBtn":
                {
                    break;
                }
            case "PowerUpBtn":
                {
                    _ScreenManager.LoadScreen("UpgradesScreenUIItemsManager");
                    break;
                }
            case "CoinBtn":
                {
                    _ScreenManager.LoadScreen("StoreScreenUIItemsManager");
                    break;
                }
            case "CoinNoBtn":
                {
                    _ScreenManager.LoadScreen("StoreScreenUIItemsManager");
                    break;
                }
            case "GoogleBtn":
                {
                    ChangeGoogleLoginImage();
                    break;
                }
            default:
                {
                    Debug.Log(pObject.name + "not found");
                    break;
                }
        }
    }
    void GoogleAuthenticateCallback(bool pSuccess)
    {
        ChangeGoogleLoginImage();
    }
    // Change Status and save in player prefs Are inbuilt in sound manager
    void ChangeMusicStatus()
    {
        // A missing key is seeded as 0 (unmuted). The first press therefore takes the else branch,
        // saves 1, hides the indicator and mutes the player.
        if (!PlayerPrefs.HasKey(CommonData._BGVolume + "Mute"))
        {
            PlayerPrefs.SetInt(CommonData._BGVolume + "Mute", 0);
        }

        // A saved 1 means currently muted, so the press unmutes: it saves 0, shows the indicator
        // and unmutes the player.
        if (PlayerPrefs.GetInt(CommonData._BGVolume + "Mute") == 1)
        {
            PlayerPrefs.SetInt(CommonData._BGVolume + "Mute", 0);
            _MusicOnImageObj.SetActive(true);
            CSoundManager.Instance.MusicPlayer.Mute = false;
        }
        else
        {
            PlayerPrefs.SetInt(CommonData._BGVolume + "Mute", 1);
            _MusicOnImageObj.SetActive(false);
            CSoundManager.Instance.MusicPlayer.Mute = true;
        }
    }

    /// <summary>
    /// Works the same way as ChangeMusicStatus, but for the effects key, its indicator and the SFX
    /// player.
    /// </summary>
    void ChangeSoundStatus()
    {
        if (!PlayerPrefs.HasKey(CommonData._FXVolume + "Mute"))
        {
            PlayerPrefs.SetInt(CommonData._FXVolume + "Mute", 0);
        }

        if (PlayerPrefs.GetInt(CommonData._FXVolume + "Mute") == 1)
        {
            PlayerPrefs.SetInt(CommonData._FXVolume + "Mute", 0);
            _SFXOnImageObj.SetActive(true);
            CSoundManager.Instance.SFXPlayer.Mute = false;
        }
        else
        {
            PlayerPrefs.SetInt(CommonData._FXVolume + "Mute", 1);
            _SFXOnImageObj.SetActive(false);
            CSoundManager.Instance.SFXPlayer.Mute = true;
        }
    }

    void ChangeTutorialStatus()
    {
        // Here 1 means the tutorial is on. AssignPrefs seeds this key as 1, so the first press
        // turns it off.
        if (PlayerPrefs.GetInt(CommonData._Tutorial) == 1)
        {
            PlayerPrefs.SetInt(CommonData._Tutorial, 0);
            _TutorialOnImageObj.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt(CommonData._Tutorial, 1);
            _TutorialOnImageObj.SetActive(true);
        }
    }
    void ChangeGoogleLoginImage()
    {
    }

    // Method To Assign Values For the Prefs
    void AssignPrefs()
    {
        // Only the bare volume keys and the tutorial key are seeded here. The "Mute" keys are
        // created on the first toggle.
        if (!PlayerPrefs.HasKey(CommonData._BGVolume))
        {
            PlayerPrefs.SetInt(CommonData._BGVolume, 1);
        }
        if (!PlayerPrefs.HasKey(CommonData._FXVolume))
        {
            PlayerPrefs.SetInt(CommonData._FXVolume, 1);
        }
        if (!PlayerPrefs.HasKey(CommonData._Tutorial))
        {
            PlayerPrefs.SetInt(CommonData._Tutorial, 1);
        }
    }

    // Method To Check If the Current Track is Mute
    void CheckStatus()
    {
        // GetInt returns 0 for a key that was never written, so an untouched mute key shows its
        // indicator as on.
        if (PlayerPrefs.GetInt(CommonData._BGVolume + "Mute") == 1)
        {
           _MusicOnImageObj.SetActive(false);
        }
        else
        {
           _MusicOnImageObj.SetActive(true);
        }
        if (PlayerPrefs.GetInt(CommonData._FXVolume + "Mute") == 1)
        {
            _SFXOnImageObj.SetActive(false);
        }
        else
        {
            _SFXOnImageObj.SetActive(true);
        }
        if (PlayerPrefs.GetInt(CommonData._Tutorial) == 1)
        {
            _TutorialOnImageObj.SetActive(true);
        }
        else
        {
            _TutorialOnImageObj.SetActive(false);
        }
        ChangeGoogleLoginImage();
    }
    void SetCoinText()
    {
        // With no saved total, 100 is shown and also saved, so later reads and purchases start
        // from that value.
        int lCoins = 100;
        if (PlayerPrefs.HasKey(CommonData._TotalCoins))
        {
            lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
        }
        else
        {
            PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins);
        }
        _CoinText.text = string.Empty + lCoins;
    }

    #endregion Input Related

    #region Animations Related

    public override void OnEntryAnimationCompleted()
    {
        base.OnEntryAnimationCompleted();
    }

    public override void OnExitAnimationCompleted()
    {
        base.OnExitAnimationCompleted();
    }

    #endregion Animations Related
}

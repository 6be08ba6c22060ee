/*
 * Shows the store with the saved coin total. Coin-pack and video buttons add coins straight into
 * the PlayerPrefs total and refresh the label. The other buttons ask _ScreenManager to load a
 * different screen. Coin amounts come from the switch cases, not from the button names; for
 * example, "400Button" adds 5000.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreScreenUIItemsManager : ItemsManager
{
    #region Private Variables

    #endregion Private Variables
    #region Public Variables

    public Text _CoinText;
    #endregion PublicVariables
    #region Screen States

    // Use this for initialization
    public override void OnEnable()
    {
        base.OnEnable();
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
            // main manu Buttons
            case "BackBtn":
                {
                    _ScreenManager.LoadScreen("MainMenuUIItemsManager");
                    break;
                }
           
            // FreeCoinsBtn and LeaderBoardBtn take no action.
            case "FreeCoinsBtn":
                {
                    break;
                }
            case "WatchVideoBtn":
                {
                    // This adds 20 coins at once through the same path as the coin packs.
                    Addcoins(20);
                    break;
                }
            case "CoinNoBtn":
                {
                    // This loads the store screen that is already showing.
                    _ScreenManager.LoadScreen("StoreScreenUIItemsManager");
                    break;
                }
            case "SettingsBtn":
                {
                    _ScreenManager.LoadScreen("SettingsScreenUiItemsManager");
                    break;
                }
            case "AchievementsBtn":
                {
                    // Only this case switches off interactions before the next screen loads.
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
       // Coin Pancakes
            case "100Button":
                {
                    Addcoins(1000);
                    break;
                }
            case "200Button":
                {
                    Addcoins(2000);
                    break;
                }
            case "300Button":
                {
                    Addcoins(3000);
                    break;
                }
            case "400Button":
                {
                    Addcoins(5000);
                    break;
                }
            case "500Button":
                {
                    Addcoins(10000);
                    break;
                }
            case "600Button":
                {
                    Addcoins(20000);
                    break;
                }


            default:
                {
                    Debug.Log(pObject.name + "not found");
                    break;
                }
        }
    }
   
    /// <summary>
    /// With no saved total, 100 is shown and stored, matching the default that
    /// SettingsSCreenUIManager uses.
    /// </summary>
    void SetCoinText()
    {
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

    /// <summary>
    /// Adds pCoins to the saved total and shows the new total.
    /// </summary>
    void Addcoins(int pCoins)
    {
        // A missing key counts as 100, the same default SetCoinText uses. For example, a stored
        // 250 plus 1000 saves and shows 1250, while an empty save plus 1000 gives 1100.
        int lCoins = 100;
        if (PlayerPrefs.HasKey(CommonData._TotalCoins))
        {
            lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
            PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins+ pCoins);

        }
        else
        {
            PlayerPrefs.SetInt(CommonData._TotalCoins, lCoins + pCoins);
        }
        _CoinText.text = string.Empty + (lCoins + pCoins);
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

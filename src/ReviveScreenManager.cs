/*
 * Runs the revive offer shown during a run. When the screen is enabled, it marks the revive
 * sub-screen, starts a one-second text countdown and a frame-driven slider, and reads the saved
 * coin total. It also shows how far the score is from the best. Spending coins or a rewarded video
 * calls Player.Revive, then Continue, then closes the screen. Skipping, or letting the slider run
 * out, loads the game-over screen instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReviveScreenManager : ItemsManager
{

	#region Public Variables

	public int _NumberOfCoinstoDeduct;
	public Text _CountDownText;
    public Text _InformationText;
    public Slider _CountDownSlider;

    #endregion Public Variables

    #region Private Variables

    private int miCountDown;
    int totalcoins;
    private int miSliderTicks;

    #endregion Private Variables

    #region Screen States

    public override void OnEnable()
    {
        GamePlayItemsManager.Instance._SubScreen = SubScreen.eRevive;
        base.OnEnable();
        miCountDown = 10;
        StartCoroutine("CountDown");
        // The slider value is ticks × 0.02 × 0.1, so 450 ticks starts it at 0.9. It times out at
        // 10 ticks, which takes 440 frames if the button is never held.
        miSliderTicks = 450;
        // The total is cached here, and SpendBtn checks and deducts against this copy before
        // writing it back.
        totalcoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
        SetInformationText();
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
            case "SpendBtn":
                {
                    // Coins are spent only if the total stays at zero or above. For example, a
                    // total of 30 with a cost of 50 gives -20, so nothing is spent. The countdown
                    // is stopped after this check either way.
                    if (totalcoins - _NumberOfCoinstoDeduct >= 0)
                    {
                        totalcoins = totalcoins - _NumberOfCoinstoDeduct;
                        PlayerPrefs.SetInt(CommonData._TotalCoins, totalcoins);
                        GamePlayVariables._Player.Revive();
                        GamePlayItemsManager.Instance.Continue();
                        _ScreenManager.CloseScreen(transform.name);
                    }
                    StopCoroutine("CountDown");
                    break;
                }

            case "WatchVideoBtn":
                {
                    // The request id "1" must match the id that ShowVideoAds checks before it
                    // grants the revive.
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1", ShowVideoAds);
                    break;
                }
            case "SkipBtn":
                {
                    GamePlayItemsManager.Instance.LoadGameOverScreen();
                    _ScreenManager.CloseScreen(transform.name);
                    StopCoroutine("CountDown");
                    break;
                }
        }
    }
    private void Update()
    {
        miSliderTicks--;
        _CountDownSlider.value = ((miSliderTicks)* 0.02f) * 0.1f;
        // When ten or fewer ticks remain, the counter is zeroed and the game-over path runs, the
        // same as pressing SkipBtn.
        if (miSliderTicks <= 10)
        {
            miSliderTicks = 0;
            GamePlayItemsManager.Instance.LoadGameOverScreen();
            _ScreenManager.CloseScreen(transform.name);
        }
        if (Input.GetMouseButton(0))
        {
            // Holding the mouse button takes five extra ticks each frame, six in all. From the
            // start, that drains the slider in about 74 frames.
            miSliderTicks -= 5;
        }
    }
    // The revive is the reward of a watched video, given while this screen is still up.
    void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        // Every condition must hold: the same request type, id "1", a "true" status, and the
        // screen still Settled. A reply that arrives after the screen has begun to leave is
        // ignored.
        if (reqType == eEXTERNAL_REQ_TYPE.Show_Video_Ads && requestedId == "1" && receivedStatus == "true" && State == eUI_ITEMS_MANAGER_STATE.Settled)
        {
            GamePlayVariables._Player.Revive();
            GamePlayItemsManager.Instance.Continue();
            _ScreenManager.CloseScreen(transform.name);
            StopCoroutine("CountDown");
        }
    }
    #endregion Input Related
    /// <summary>
    /// Each run waits one second, decrements the count, shows it and then starts a fresh copy of
    /// itself by name. Because it is started by name, StopCoroutine("CountDown") halts whichever
    /// copy is pending. The text steps 9, 8 … 0 and then stops.
    /// </summary>
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(1f);
        --miCountDown;
        SetCountDownText(miCountDown);
        if (miCountDown <= 0)
        {
            yield return null;
        }
        else
        {
            StartCoroutine("CountDown");
        }
    }

    
    
    void SetCountDownText(int pValue)
    {
        _CountDownText.text = string.Empty + pValue;
    }

    void SetInformationText()
    {
        // This is the stored best minus the current score. For example, a best of 500 and a score
        // of 320 shows "just 180 away". Zero or a negative value shows the crossed-best message.
        int lDistanceNeeded = PlayerPrefs.GetInt("HighScore0") - GamePlayVariables._PlayerScore;
        if (lDistanceNeeded > 0)
        {
            _InformationText.text = "just " + lDistanceNeeded + " away from beating your best";
        }
        else
        {
            _InformationText.text = "you have crossed your best!!! reach more as you can";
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

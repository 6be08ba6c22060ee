/*
 * Records the time of each launch and compares it with saved times. Awake stores itself in the
 * static instance field and saves the current time as the start time. It then loads the saved end
 * time and free-coin time, seeding the free-coin time with now on a first run. CheckNextDay sets
 * _bIsSameDay, and CheckForFreeCoins only logs whether 24 hours have passed. Times are written
 * with DateTime.ToString and read back with DateTime.Parse, so both depend on the current
 * culture's date format.
 */
using UnityEngine;
using System;

public class OneDayAchievementHandler : MonoBehaviour {

    public static OneDayAchievementHandler instance;
    public DateTime _dtStartTime, _dtEndTime, _dtFreeCoinTime;
    public int _tsDuration, _tsNextDay;
    public TimeSpan _tsSample1;

    public int _iDifference;
    public bool _bIsSameDay;
	// Use this for initialization
	void Awake () 
    {
        instance = this;

        // The start time is overwritten and saved before any comparison, so "StartTime" always
        // holds the current launch.
        InitialiseStartTime();
        // If no end time was saved, _dtEndTime keeps the default DateTime, whose date never
        // matches today, so _bIsSameDay becomes false.
        RetriveEndTime();
        RetriveFreeCoinTime();
        CheckNextDay();
        CheckForFreeCoins();
    }
	

    public void  CheckForFreeCoins()
    {
        _tsSample1 = _dtStartTime.Subtract(_dtFreeCoinTime);
        // TotalHours is truncated to whole hours. For example, 23h59m gives 23 and takes the
        // under-24 branch. On a first run the free-coin time was just set to now, so the result is
        // 0.
        _tsNextDay = (int)_tsSample1.TotalHours;
        Debug.Log(_tsNextDay + " : Sample : "+_tsSample1);
        Debug.Log(_tsDuration + ":" + _dtStartTime + ":" + _dtFreeCoinTime);

        if (_tsNextDay >= 24)
        {
            Debug.Log("Welcome again after 24 hours.... Collect your free coins");
        }else
        {
            Debug.Log("less than 24 hours and the difference is "+_tsNextDay);
        }
    }

    public void CheckNextDay()
    {
        Debug.Log(_dtEndTime.Date + "ldhkfsklajh" + _dtStartTime.Date);
        // Only calendar dates are compared. A last session ending at 23:50 and a launch at 00:10
        // the next day count as different days.
        if (_dtEndTime.Date == _dtStartTime.Date) 
        {
            Debug.Log("SameDay");
            _bIsSameDay = true;
        }
        else{
            Debug.Log("Welcome again next day.... Collect your free coins");
            _bIsSameDay = false;
        }
    }

    public void InitialiseStartTime()
    {
        _dtStartTime = DateTime.Now;
        SaveStartTime();
    }

    public void InitialiseEndTime()
    {
        _dtEndTime = DateTime.Now;
        SaveEndTime();
    }

    void SaveEndTime()
    {
        PlayerPrefs.SetString("EndTime", _dtEndTime.ToString());
        Debug.Log("... End time Saved...");
    }
    void SaveStartTime()
    {
        PlayerPrefs.SetString("StartTime", _dtStartTime.ToString());
        Debug.Log("... Start time Saved...");
    }

    void RetriveStartTime()
    {
        if (PlayerPrefs.GetString("StartTime") != string.Empty)
        {
            _dtStartTime = DateTime.Parse(PlayerPrefs.GetString("StartTime"));
            Debug.Log("Retrived End Time as " + _dtStartTime);
        }else
        {
            Debug.Log("No StartTime is Available");
        }
    }
    void RetriveEndTime()
    {
        if (PlayerPrefs.GetString("EndTime") != string.Empty)
        {
            _dtEndTime = DateTime.Parse(PlayerPrefs.GetString("EndTime"));
            Debug.Log("Retrived End Time as " + _dtEndTime);
        }
        else
        {
            Debug.Log("No EndTime is Available");
        }
    }

    void SaveFreeCoinTime()
    { 
        PlayerPrefs.SetString("FreeCoinTime", _dtFreeCoinTime.ToString());
        Debug.Log("... free coin time Saved...");
    }

    void RetriveFreeCoinTime()
    {
        if (PlayerPrefs.GetString("FreeCoinTime") != string.Empty)
        {
            _dtFreeCoinTime = DateTime.Parse(PlayerPrefs.GetString("FreeCoinTime"));
            Debug.Log("Retrived Free Coin Time as " + _dtFreeCoinTime);
        }
        else
        {
            Debug.Log("No FreeCoin is Available and for the first time");
            // The first launch starts the free-coin clock at the current time and saves it.
            InitialiseFreeCoinTime();
        }
    }

    public void InitialiseFreeCoinTime()
    {
        _dtFreeCoinTime = DateTime.Now;
        SaveFreeCoinTime();
    }
}

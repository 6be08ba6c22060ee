/*
 * A plain class driven by its owner: call Initialize once, then CustomUpdate every frame, then
 * SaveTimerData before leaving. It stores a countdown per bonus name in PlayerPrefs, keeping whole
 * seconds left and a tick timestamp of the last save. Initialize subtracts the real time elapsed
 * since that timestamp. CustomUpdate counts down and reports each whole-second change to the
 * interface. TimerComplete zeroes the timer and calls WaitComplete.
 */
using UnityEngine;

public class WaitForBonus  {

	WaitForBonusInterface mBonusInterface;
	
	bool _TimerActive = false;
	float _RemainingTime = 10000;
    int _PreviousRemainingTime = 10000;

    long mMaxWaitTime = 10000;
    string _BonusName = "Bonus";
    string _TimeBefore = "TimeBefore_";
    string _TimeRemaining = "TimeRemaining_";
	 
	public void Initialize(WaitForBonusInterface pInterface,long pWaitForSeconds,string pBonusName)
    {	
		//Setting mangager and Bonus Name
		_BonusName = pBonusName;
		mBonusInterface = pInterface;
        mMaxWaitTime = pWaitForSeconds;
		//Checking if any previous entry is available

		if(PlayerPrefs.HasKey(_TimeBefore + _BonusName))
		{
			string dateBefore = PlayerPrefs.GetString(_TimeBefore + _BonusName);
			// long.Parse throws if the stored text is not a number.
			long lDateBefore = long.Parse(dateBefore);
			long now = System.DateTime.Now.Ticks;
			long lDiffrence = now - lDateBefore;
			// A tick is 100 ns, so dividing by TicksPerSecond gives whole seconds. For example,
			// 30,000,000,000 ticks is 3000 s.
			lDiffrence = (int)(lDiffrence/System.TimeSpan.TicksPerSecond); 
			// The new timestamp is saved at once, so the next launch measures from this moment.
			PlayerPrefs.SetString(_TimeBefore + _BonusName, string.Empty + now);
			SetTimeDifferenceSinceLastVisit(lDiffrence);
		}else{
			//last vist is not available setting first time initial values
			long now = System.DateTime.Now.Ticks;
			PlayerPrefs.SetString(_TimeBefore + _BonusName, string.Empty + now);
			// On a first run the full wait is stored and the elapsed time is 0, so the countdown
			// starts at pWaitForSeconds.
			PlayerPrefs.SetInt(_TimeRemaining + _BonusName, (int)pWaitForSeconds);
			SetTimeDifferenceSinceLastVisit(0);
		}
    }

    void SetTimeDifferenceSinceLastVisit(long pDiff)
    {
        long lThreeDaysInSeconds = 259200;

		// An absence of 259,200 s (three days) or more restarts the full wait instead of
		// completing it. Otherwise the elapsed time is subtracted: 1000 s left minus 400 s away
		// leaves 600, while 1200 s away completes at once.
		if(pDiff >=lThreeDaysInSeconds)
		{
			ResetTimer((int)mMaxWaitTime);
		}else
		{
		_RemainingTime = PlayerPrefs.GetInt(_TimeRemaining + _BonusName);
		_RemainingTime -= pDiff;
		// Exactly 0 skips this branch. The timer becomes active with nothing left, and the next
		// CustomUpdate calls TimerComplete.
		if(_RemainingTime < 0)
		{	
			_RemainingTime = 0;
			TimerComplete();
			return;
		}else if(_RemainingTime >=mMaxWaitTime)
		{
		    // A saved remainder larger than the current maximum wait is cut down to that maximum.
		    _RemainingTime = mMaxWaitTime;
		}

		_PreviousRemainingTime = (int)_RemainingTime;
		PlayerPrefs.SetInt(_TimeRemaining + _BonusName,(int)_RemainingTime);
		_TimerActive = true;
		Debug.Log("Remaining time "+_RemainingTime);
	   }
    }
	
	void Start () {
	
	}

	public void ResetTimer(int pWaitTime)
	{	
		long now = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString(_TimeBefore + _BonusName, string.Empty + now);
		PlayerPrefs.SetInt(_TimeRemaining + _BonusName, pWaitTime);
		
		
		_RemainingTime = pWaitTime;
		_PreviousRemainingTime = (int)_RemainingTime;
		_TimerActive = true;
	}
	 
	public void CustomUpdate()
	{	
		if(_TimerActive == true)
		{
			if(_RemainingTime > 0)
			{
				_RemainingTime -= Time.deltaTime;

				int lTimeRemaining = (int)_RemainingTime; 
				// Saving and the callback happen only when the whole second drops. For example,
				// 10.0 falling to 9.98 truncates to 9, a step of 1, so 9 is saved and reported.
				if(_PreviousRemainingTime - lTimeRemaining >=1)
				{	
					_PreviousRemainingTime = lTimeRemaining;
					PlayerPrefs.SetInt(_TimeRemaining + _BonusName,lTimeRemaining);
					if(mBonusInterface != null)
					{
						mBonusInterface.TimerUpdate(lTimeRemaining);
					}
				}
			}else
			{
				// TimerComplete clears _TimerActive, so completion fires only once.
				TimerComplete();
			}
		}
	}
	
	public void TimerComplete()
	{
		_RemainingTime = 0;
		_PreviousRemainingTime = (int)_RemainingTime;
		_TimerActive = false;
		PlayerPrefs.SetInt(_TimeRemaining + _BonusName,_PreviousRemainingTime);
		
		long now = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString(_TimeBefore + _BonusName, string.Empty + now);
		
		if(mBonusInterface != null)
		{
			mBonusInterface.WaitComplete();
		}
	}

	public void SaveTimerData()
	{
		// The fractional second is truncated, so 12.7 is saved as 12.
		int lTimeRemaining = (int)_RemainingTime;
		PlayerPrefs.SetInt(_TimeRemaining + _BonusName,lTimeRemaining);
		long now = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString(_TimeBefore + _BonusName, string.Empty + now);
	}
}

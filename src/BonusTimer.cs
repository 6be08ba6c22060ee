/*
 * Shows a repeating countdown for a bonus and fires a callback each time it runs out. A
 * WaitForBonus helper is created on first enable and initialized with this component as its
 * listener, the wait length and the "FourHourBonus" key. It is initialized again on every enable
 * and on resume, and told to save on disable, pause and quit. Each frame Update drives it through
 * CustomUpdate. It reports back through TimerUpdate, which draws the remaining time, and
 * WaitComplete, which runs the registered callback and restarts the wait.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BonusTimer : MonoBehaviour,WaitForBonusInterface
{

	private Action mAction;
	private WaitForBonus mWaitForBonus;

	public Text _Text;

	/// <summary>
	/// Wait length in seconds, passed to both Initialize and ResetTimer.
	/// </summary>
	public int _WaitForSeconds = 3600;//1hour

	private void Awake()
	{

	}

	private void OnEnable()
	{
		if(mWaitForBonus != null)
		{
			mWaitForBonus.Initialize(this,_WaitForSeconds,"FourHourBonus");
		}
		else
		{
			mWaitForBonus = new WaitForBonus();
			mWaitForBonus.Initialize(this,_WaitForSeconds,"FourHourBonus");
		}
	}

	private void OnDisable()
	{
		if(mWaitForBonus != null)
		{
			mWaitForBonus.SaveTimerData();
		}
	}

	/// <summary>
	/// Stores the callback that WaitComplete invokes; null is allowed and skipped.
	/// </summary>
	public void InitializeWithCallBack(System.Action pAction)
	{
			mAction = pAction;
	}

	/// <summary>
	/// Has no null check, so it must not run before OnEnable has created the helper.
	/// </summary>
	public void BonusReceived()
	{
		mWaitForBonus.ResetTimer(_WaitForSeconds);
	}

	private void Update()
	{
		if(mWaitForBonus != null)
		{
			mWaitForBonus.CustomUpdate();
		}
	}

	void WaitForBonusInterface.WaitComplete()
	{
		if(mAction != null)
		{
			mAction();
		}
		if(mWaitForBonus != null)
		{
			mWaitForBonus.ResetTimer(_WaitForSeconds);
		}

	}

	/// <summary>
	/// Splits the seconds into two-digit HH:MM:SS. For 3725: hours 1 gives "0""1" with 125 left,
	/// minutes 2 gives "0""2" with 5 left, giving "01:02:05". Negative input turns every digit into
	/// "0".
	/// </summary>
	void WaitForBonusInterface.TimerUpdate(int seconds)
	{
		if(_Text != null)
		{
			int lTempSeconds = seconds;
			int liHours = lTempSeconds / 3600;
			int liFirstDigit = liHours / 10;
			int liSecondDigit = liHours % 10;
			string liHoursFirstDigitString = (liFirstDigit <= 0)?"0":(string.Empty+liFirstDigit);
			lTempSeconds-=(liFirstDigit*10*3600);
			string liHoursSecondDigitString = (liSecondDigit <= 0)?"0":(string.Empty+liSecondDigit);
			lTempSeconds -=liSecondDigit*3600;

			int liMinutes = lTempSeconds/ 60;
			liFirstDigit = liMinutes / 10;
			liSecondDigit = liMinutes % 10;
			string liMinFirstDigitString = (liFirstDigit <= 0)?"0":(string.Empty+liFirstDigit);
			lTempSeconds-=(liFirstDigit*10*60);
			string liMinSecondDigitString = (liSecondDigit <= 0)?"0":(string.Empty+liSecondDigit);
			lTempSeconds -=liSecondDigit*60;

			int liSeconds = lTempSeconds;
			liFirstDigit = liSeconds / 10;
			liSecondDigit = liSeconds % 10;
			string liSecFirstDigitString = (liFirstDigit <= 0)?"0":(string.Empty+liFirstDigit);
			lTempSeconds-=(liFirstDigit*10);
			string liSecSecondDigitString = (liSecondDigit <= 0)?"0":(string.Empty+liSecondDigit);
			lTempSeconds -=liSecondDigit;
			_Text.text =  "FREE SPIN IN : " + liHoursFirstDigitString+liHoursSecondDigitString+":"+liMinFirstDigitString+liMinSecondDigitString+":"+liSecFirstDigitString+liSecSecondDigitString;
		}
	}

	private void OnApplicationQuit()
	{
		if(mWaitForBonus != null)
		{
			mWaitForBonus.SaveTimerData();
		}
	}

	/// <summary>
	/// Saves when pausing and re-initializes on resume, so the countdown resumes from the stored
	/// data.
	/// </summary>
	private void OnApplicationPause(bool pPaused)
	{
		if(pPaused)
		{
			if(mWaitForBonus != null)
			{
				mWaitForBonus.SaveTimerData();
			}

		}
		else
		{
			if(mWaitForBonus != null)
			{
				mWaitForBonus.Initialize(this,_WaitForSeconds,"FourHourBonus");
			}
		}
	}
}

using System;
using UnityEngine;
using UnityEngine.UI;

public class BonusTimer : MonoBehaviour,WaitForBonusInterface
{

	private Action mAction;
	private WaitForBonus mWaitForBonus;

	public Text _Text;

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

	public void InitializeWithCallBack(System.Action pAction)
	{
			mAction = pAction;
	}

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

	void WaitForBonusInterface.TimerUpdate(int seconds)
	{
		if(_Text != null)
		{
			int lTempSeconds = seconds;
			int liHoursTens = lTempSeconds / 3600;
			int liHoursFirstDigit = liHoursTens / 10;
			int liHoursSecondDigit = liHoursTens % 10;
			string liHoursFirstDigitString = (liHoursFirstDigit <= 0)?"0":(string.Empty+liHoursFirstDigit);
			lTempSeconds-=(liHoursFirstDigit*10*3600);
			string liHoursSecondDigitString = (liHoursSecondDigit <= 0)?"0":(string.Empty+liHoursSecondDigit);
			lTempSeconds -=liHoursSecondDigit*3600;

			int liMinutesTens = lTempSeconds/ 60;
			liHoursFirstDigit = liMinutesTens / 10;
			liHoursSecondDigit = liMinutesTens % 10;
			string liMinFirstDigitString = (liHoursFirstDigit <= 0)?"0":(string.Empty+liHoursFirstDigit);
			lTempSeconds-=(liHoursFirstDigit*10*60);
			string liMinSecondDigitString = (liHoursSecondDigit <= 0)?"0":(string.Empty+liHoursSecondDigit);
			lTempSeconds -=liHoursSecondDigit*60;

			int liSecondsTens = lTempSeconds;
			liHoursFirstDigit = liSecondsTens / 10;
			liHoursSecondDigit = liSecondsTens % 10;
			string liSecFirstDigitString = (liHoursFirstDigit <= 0)?"0":(string.Empty+liHoursFirstDigit);
			lTempSeconds-=(liHoursFirstDigit*10);
			string liSecSecondDigitString = (liHoursSecondDigit <= 0)?"0":(string.Empty+liHoursSecondDigit);
			lTempSeconds -=liHoursSecondDigit;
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

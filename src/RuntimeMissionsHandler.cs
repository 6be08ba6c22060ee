/*
 * Stores mission-complete messages and shows them one popup at a time. LoadPopUp stores each
 * message at index miNumber and opens the popup only when none is showing. After each popup
 * closes, Delay waits half a second and advances _MissionNummber, then opens the next popup or,
 * once the index reaches miNumber, clears everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Object = UnityEngine.Object;

public class RuntimeMissionsHandler : MonoBehaviour
{
	public static RuntimeMissionsHandler Instance;
	[NonSerialized]
	public bool isStart;
	public  string[]  _ObjectiveDetails;
	public bool _isEnabled;
	public int _MissionNummber;
	private int   miNumber;
	private ScreenManager mScrScreenManager;
	private void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		mScrScreenManager = GameObject.Find ("ScreenManager_New").GetComponent<ScreenManager> ();
	}
	public void LoadPopUp(string pString)
	{
		_ObjectiveDetails[miNumber] = pString;
		if(!_isEnabled && mScrScreenManager != null)
			mScrScreenManager.LoadGUIItemManager ("MisssionComplete");
		miNumber++;
	}
	public void CheckForAnyOhterCompletedMissions()
	{
		StartCoroutine ("Delay");
	}
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(0.5f);
		_MissionNummber++;
		if(_MissionNummber < miNumber)
			mScrScreenManager.LoadGUIItemManager ("MisssionComplete");
		else
		{
			miNumber = 0;	
			_MissionNummber = 0;
			// After a reset the buffer has three slots, so at most three messages can be stored
			// before the next reset.
			_ObjectiveDetails = new string[3];
		}
	}
}

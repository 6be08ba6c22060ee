/*
 * Shows a mission-complete popup for three seconds with text from RuntimeMissionsHandler, then
 * closes itself through ScreenManager by its own transform name. While it is up, the handler's
 * _isEnabled flag makes LoadPopUp store further messages without opening another popup. When the
 * popup is disabled, the handler is asked to show the next stored one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class MissionCompletePopUp : ItemsManager {

	public Text _MissionName;
	public Text MissionExplanation;

	#region [override funcs]
	public override void OnEnable ()
	{
		base.OnEnable ();
		StartCoroutine ("DisplayForSomeTime");
	}
	public override void Close ()
	{
		base.Close ();	
	}
	public override void OnDisable()
	{
		base.OnDisable ();
		RuntimeMissionsHandler.Instance.CheckForAnyOhterCompletedMissions ();
	}
	public override void EnableUIInteractions ()
	{
		base.EnableUIInteractions ();
	}
	public override void DisableUIInteractions ()
	{
		base.DisableUIInteractions ();
	}
	public override void OnBackButtonPressed ()
	{
		base.OnBackButtonPressed ();
	}
	public override void OnSelectedEvent (GameObject pObject)
	{
		if(State == eUI_ITEMS_MANAGER_STATE.Settled)
		{
			base.OnSelectedEvent (pObject);

		}
	}
	
	
	#endregion

	#region [game specific functions]
	IEnumerator DisplayForSomeTime()
	{
		RuntimeMissionsHandler.Instance._isEnabled = true;
		// _MissionNummber picks which stored message this popup shows; the handler advances it
		// after each popup closes.
		MissionExplanation.text = RuntimeMissionsHandler.Instance._ObjectiveDetails[RuntimeMissionsHandler.Instance._MissionNummber];
		yield return new WaitForSeconds(3.0f);
		RuntimeMissionsHandler.Instance._isEnabled = false;
		_ScreenManager.CloseScreen (transform.name);	
	}

	#endregion

	#region [animation]
	public override void OnEntryAnimationCompleted ()
	{
		base.OnEntryAnimationCompleted ();
	}
	public override void OnExitAnimationCompleted ()
	{
		base.OnExitAnimationCompleted ();
	}
	#endregion
}

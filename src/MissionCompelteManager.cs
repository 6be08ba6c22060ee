/*
 * Shows a mission-complete popup for three seconds. Enabling it starts DisplayForSomeTime, which
 * fills the explanation text from the mission handler's current objective, holds the handler's
 * _isEnabled flag true while shown, then unregisters and destroys this object. Disabling it asks
 * the handler to check for other completed missions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionCompelteManager : GUIItemsManager
{
	public Text _MissionName;
	public Text MissionExplanation;
	

	// Use this for initialization
	void Start()
	{
		BeginEntry(null);

	}


	public void OnEnable()
	{
		StartCoroutine("DisplayForSomeTime");

	}

	public void Close()
	{
		Destroy(gameObject);
	}

	public void OnDisable ()
	{
			RuntimeMissionsHandler.Instance.CheckForAnyOhterCompletedMissions();
	}


	public void EnableUIInteractions()
	{
	}

	public void DisableUIInteractions()
	{
	}

    public override void OnBackButtonPressed()
	{
	}

	public void OnSelectedEvent(GameObject pObject)
	{
		switch (pObject.name)

		{
			default:
				break;
		}
	}

	IEnumerator DisplayForSomeTime()
	{
		RuntimeMissionsHandler.Instance._isEnabled=true;
		MissionExplanation.text = RuntimeMissionsHandler.Instance._ObjectiveDetails[RuntimeMissionsHandler.Instance._MissionNummber];
		yield return new WaitForSeconds(3.0f);
		RuntimeMissionsHandler.Instance._isEnabled=false;
		_ScreenManager.CloseGUIItemManager(transform.name);
		StopCoroutine("DisplayForSomeTime");
		Close();
	}

	public void OnEntryAnimationCompleted()
	{

	}

	public void OnExitAnimationCompleted()
	{
		Close();
	}

}

// Stand-in for the host page that embeds the game and holds its ad, sign-in, purchase and achievement services:
// no network, no real ads or billing. HostPage.Install() makes it Application.ExternalCallHandler. It takes
//   ExternalCall("ExternalRequest", <handler object name>, <request number>, <request type>, <id>)
//     logs "HostPage: <request type> <id>" and, on a later frame, answers by
//     SendMessage("OnExternalResponse", "<request number>|<status>") to the handler object: SignIn "false" (no
//     account), Show_Video_Ads "true" (watched), InAppConsumable/InAppNonConsumable "false" (unpaid; only tests
//     set InAppPaid), MicStatus "true" for id "1" and "false" for id "0" (the state asked for), everything else
//     "true"; ApplicationQuit is not answered: the page quits the game (Application.Quit).
//   ExternalCall("ExternalBackGroundAds", "Activate" | "Deactivate")
//     while activated, the page shows a full-screen ad (logs "HostPage: Show_FullScreen_Ads background") each
//     time the game comes back from the background (OnApplicationPause(false)).
using System;
using System.Collections.Generic;
using UnityEngine;

public class HostPage : MonoBehaviour
{
	public static bool InAppPaid = false;	// the billing answer: unpaid unless a test sets it

	static HostPage mPage;

	bool mbBackGroundAds;
	readonly List<KeyValuePair<int, Action>> mAnswers = new List<KeyValuePair<int, Action>>();

	public static void Install()
	{
		Application.ExternalCallHandler = OnExternalCall;
	}

	static HostPage Page
	{
		get
		{
			if (mPage == null)
			{
				GameObject lObject = new GameObject("HostPage");
				DontDestroyOnLoad(lObject);
				mPage = lObject.AddComponent<HostPage>();
			}
			return mPage;
		}
	}

	static void OnExternalCall(string pFunction, object[] pArgs)
	{
		switch (pFunction)
		{
			case "ExternalRequest":
				Page.Request((string)pArgs[0], (string)pArgs[1], (string)pArgs[2], (string)pArgs[3]);
				break;
			case "ExternalBackGroundAds":
				Page.mbBackGroundAds = (string)pArgs[0] == "Activate";
				break;
			default:
				Debug.Log("HostPage: unknown call " + pFunction);
				break;
		}
	}

	void Request(string pObjectName, string pNumber, string pType, string pId)
	{
		Debug.Log("HostPage: " + pType + " " + pId);
		string lStatus;
		switch (pType)
		{
			case "SignIn": lStatus = "false"; break;
			case "Show_Video_Ads": lStatus = "true"; break;
			case "InAppConsumable":
			case "InAppNonConsumable": lStatus = InAppPaid ? "true" : "false"; break;
			case "MicStatus": lStatus = pId == "1" ? "true" : "false"; break;
			case "ApplicationQuit":
				Later(Application.Quit);
				return;
			default: lStatus = "true"; break;
		}
		Later(() =>
		{
			GameObject lHandler = GameObject.Find(pObjectName);
			if (lHandler != null) lHandler.SendMessage("OnExternalResponse", pNumber + "|" + lStatus);
		});
	}

	// Answers are kept until a frame after the one they were asked in.
	void Later(Action pAnswer)
	{
		mAnswers.Add(new KeyValuePair<int, Action>(Engine.FrameCount, pAnswer));
	}

	void Update()
	{
		List<Action> lDue = new List<Action>();
		for (int i = 0; i < mAnswers.Count; i++)
		{
			if (mAnswers[i].Key != Engine.FrameCount)
			{
				lDue.Add(mAnswers[i].Value);
				mAnswers.RemoveAt(i--);
			}
		}
		foreach (Action lAnswer in lDue) lAnswer();
	}

	void OnApplicationPause(bool pPaused)
	{
		if (!pPaused && mbBackGroundAds) Debug.Log("HostPage: Show_FullScreen_Ads background");
	}
}

/*
 * Hands the game's requests (ads, sign-in, purchases, achievements, mic status, quit) to the host
 * page that embeds the game, and routes the page's answers back to the callback that asked.
 * A request goes out as Application.ExternalCall("ExternalRequest", <this object's name>,
 * <request number>, <request type name>, <requested id>). The page answers later by
 * SendMessage("OnExternalResponse", "<request number>|<status>") to this object.
 * The background full-screen ads mode goes out as
 * Application.ExternalCall("ExternalBackGroundAds", "Activate" or "Deactivate").
 */
using UnityEngine;
using System.Collections.Generic;

public class ExternalInterfaceHandler : MonoBehaviour {
	#region Singleton
	static ExternalInterfaceHandler _Instance = null;
	public static ExternalInterfaceHandler Instance {
		get {
			if(_Instance == null) {
				GameObject lSinglton = new GameObject();
				DontDestroyOnLoad(lSinglton);
				lSinglton.name = "ExternalInterfaceHandler";
				_Instance = lSinglton.AddComponent<ExternalInterfaceHandler>();
			}
			return _Instance;
		}
	}
	#endregion

	#region Types
	public enum eBuildType {
		Constant,
		Variable
	}

	public delegate void ExternalCallBack(eEXTERNAL_REQ_TYPE pRequestType, string pRequestedId, string pStatus);

	class CRequest {
		public eEXTERNAL_REQ_TYPE	_RequestType;
		public string				_RequestedId;
		public ExternalCallBack		_CallBack;
	}
	#endregion

	#region Variables
	eBuildType mBuildType = eBuildType.Constant;
	eEXTERNAL_BackGround_FullAds meExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
	bool mbIsMicOn = false;
	int miRequestCount = 0;
	Dictionary<int, CRequest> mPendingRequests = new Dictionary<int, CRequest>();
	#endregion

	#region Properties
	public eBuildType BuildType {
		get { return mBuildType; }
	}

	public bool IsMicOn {
		get { return mbIsMicOn; }
	}

	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds {
		get { return meExternalBackGroundAds; }
		set {
			meExternalBackGroundAds = value;
			Application.ExternalCall("ExternalBackGroundAds", meExternalBackGroundAds.ToString());
		}
	}
	#endregion

	#region Methods
	public void SendRequest(eEXTERNAL_REQ_TYPE pRequestType, string pRequestedId, ExternalCallBack pCallBack = null) {
		miRequestCount++;
		CRequest lRequest = new CRequest();
		lRequest._RequestType = pRequestType;
		lRequest._RequestedId = pRequestedId;
		lRequest._CallBack = pCallBack;
		mPendingRequests[miRequestCount] = lRequest;
		Application.ExternalCall("ExternalRequest", gameObject.name, miRequestCount.ToString(), pRequestType.ToString(), pRequestedId);
	}

	void OnExternalResponse(string pResponse) {
		string[] lParts = pResponse.Split('|');
		int liRequestNumber = int.Parse(lParts[0]);
		string lsStatus = lParts[1];
		CRequest lRequest;
		if(!mPendingRequests.TryGetValue(liRequestNumber, out lRequest)) {
			return;
		}
		mPendingRequests.Remove(liRequestNumber);
		if(lRequest._RequestType == eEXTERNAL_REQ_TYPE.MicStatus) {
			mbIsMicOn = (lsStatus == "true");
		}
		if(lRequest._CallBack != null) {
			lRequest._CallBack(lRequest._RequestType, lRequest._RequestedId, lsStatus);
		}
	}
	#endregion
}

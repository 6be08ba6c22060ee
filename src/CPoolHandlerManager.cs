/*
 * Finds the scene's pool handlers by name. Each handler registers itself under its object's name
 * when it loads its pool; a reloaded scene registers the same names again and the newest wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPoolHandlerManager : MonoBehaviour {
	#region Singleton
	static CPoolHandlerManager _Instance = null;
	public static CPoolHandlerManager Instance {
		get {
			if(_Instance == null) {
				GameObject lSinglton = new GameObject();
				DontDestroyOnLoad(lSinglton);
				lSinglton.name = "CPoolHandlerManager";
				_Instance = lSinglton.AddComponent<CPoolHandlerManager>();
			}
			return _Instance;
		}
	}
	#endregion

	#region Variables
	Dictionary<string, CPoolHandler> mPoolHandlers = new Dictionary<string, CPoolHandler>();
	#endregion

	#region Methods
	public void AddPoolHandler(string pName, CPoolHandler pHandler) {
		mPoolHandlers[pName] = pHandler;
	}

	public CPoolHandler GetHandler(string pName) {
		CPoolHandler lHandler = null;
		mPoolHandlers.TryGetValue(pName, out lHandler);
		return lHandler;
	}
	#endregion
}

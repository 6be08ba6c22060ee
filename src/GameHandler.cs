/*
 * Persistent singleton holding the game state. On creation it resets the static gameplay stats and
 * variables and loads the saved score multiplier, and on each state change it notifies objectives,
 * then achievements, then the registered listeners.
 */
using UnityEngine;
using System.Collections;

public class GameHandler : MonoBehaviour {
	#region Singleton
	static GameHandler _Instance = null;
	public static GameHandler Instance {
		get {
			if(_Instance == null) {
				GameObject lSinglton = new GameObject();
				DontDestroyOnLoad(lSinglton);
				lSinglton.name = "GameHandler";
				_Instance = lSinglton.AddComponent<GameHandler>();
				_Instance.Initialize();
			}
			return _Instance;
		}
	}
	#endregion
	
	#region Variables
	public eGameState 	_State;

	System.Collections.Hashtable mListners = new System.Collections.Hashtable();
	#endregion
	
	#region Methods
	public void Initialize() {
		GamePlayStats.Reset();
		GamePlayVariables.Reset();
		// The saved value then overrides this default, and on a first run the key is created
		// holding 1.
		GamePlayVariables._AdditionalMultiplier = 1;
		if(PlayerPrefs.HasKey("GameScoreMultiplier")) {
			GamePlayVariables._AdditionalMultiplier = PlayerPrefs.GetInt("GameScoreMultiplier");
		}
		else {
			PlayerPrefs.SetInt("GameScoreMultiplier", 1);
		}
		Application.targetFrameRate = 50;
	}
	
	public void SetState(eGameState pState) {
		// Setting the same state again sends no notifications.
		if(_State != pState) {
			_State = pState;
			ObjectiveHandler.Instance.GameStateChanged(_State);
			CAchievementHandler.Instance.GameStateChanged(_State);
			
			// Listeners are called in hashtable order, not registration order. Adding or removing
			// one from inside GameStateChanged alters the table during enumeration and throws.
			foreach(GameHandlerListnerInterface lListner in mListners.Values) {
				lListner.GameStateChanged(_State);
			}
		}
	}
	
	public void AddListner(string pKeyName, GameHandlerListnerInterface pInterface) {
		if(!mListners.ContainsKey(pKeyName)) {
			// An existing key has its listener replaced, so each key holds one listener.
			mListners.Add(pKeyName, pInterface);
		}
		else {
			mListners[pKeyName] = pInterface;
		}
	}
	
	public void RemoveListner(string pKeyName) {
		if(mListners.Contains(pKeyName)) {
			mListners.Remove(pKeyName);
		}
	}
	
	public void ClearAllListners() {
		mListners.Clear();
	}
	#endregion
}

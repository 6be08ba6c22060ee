/*
 * Keeps the runtime list of achievements, seeded from a JSON string saved in PlayerPrefs or, when
 * none is saved, from a JSON text asset in Resources under the same key. Progress reports through
 * OnAchievementUpdate and game over through GameStateChanged are passed on to the achievements in
 * the list. The list is written back to PlayerPrefs as JSON only when the application pauses or
 * quits, so progress since the last pause lives in memory alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAchievementHandler : MonoBehaviour {

	#region Singleton
	private static CAchievementHandler _Instance = null;
	/// <summary>
	/// Lazily creates a persistent GameObject carrying the handler and runs Initialize once, so the
	/// list exists before any caller gets the instance.
	/// </summary>
	public static CAchievementHandler Instance {
		get {
			if(_Instance == null) {
				GameObject lSingleton = new GameObject();
				lSingleton.name = "CAchievementHandler";
				DontDestroyOnLoad(lSingleton);
				_Instance = lSingleton.AddComponent<CAchievementHandler>();
				_Instance.Initialize();
			}
			return _Instance;
		}
	}
	#endregion
	
	#region Variables
	private List<CAchievement> _AchievementList;
	#endregion
	
	#region Methods
	public void Initialize() {
		_AchievementList = new List<CAchievement>();
		string lAchievements = PlayerPrefs.GetString(CommonData._AchievementData_Ios, null);
		// A saved string takes priority, and the bundled asset only seeds a run with nothing
		// saved.
		if(lAchievements != null) {
			LoadSavedAchievementSet();
		}
		else {
			LoadAchievements();
		}
	}
	
	public void OnAchievementUpdate(string pType, int pCount) {
		if(_AchievementList.Count > 0) {
			foreach(CAchievement lAchievement in _AchievementList) {
				// Completed achievements are skipped, so they receive no further counts.
				if(!lAchievement._Completed) {
					lAchievement.CheckAchievement(pType, pCount);
				}
			}
		}
	}
	
	private void AddAchievement(JSONObject tAchievementData) {
		CAchievement lAchievement = new CAchievement();
		lAchievement.InitWithData(tAchievementData);
		_AchievementList.Add(lAchievement);
	}

	/// <summary>
	/// Returns true for an empty list, since no entry can clear the flag.
	/// </summary>
	public bool CheckAllAchievementsComplete()
	{
		bool comp = true;
		for (int i = 0 ; i < _AchievementList.Count ; i++)
		{
			if(_AchievementList[i]._Completed == false)
			{
				comp = false;
			}
		}
		return comp;
	}

	private void LoadAchievements() {
		ClearAllCurrentAchievements();
		TextAsset lData =  Resources.Load(CommonData._AchievementData_Ios) as TextAsset;
		JSONObject lObjects = new JSONObject(lData.text, -2, false, false);
		JSONObject lAchievements = lObjects.GetField("Achievements");
		for(int i = 0; i < lAchievements.list.Count; i ++) {
			AddAchievement(lAchievements.list[i]);
		}
	}
	
	private void LoadSavedAchievementSet() {
		ClearAllCurrentAchievements();
		string tResult = PlayerPrefs.GetString(CommonData._AchievementData_Ios);
		JSONObject lAchievementData = new JSONObject(tResult, -2, false, false);
		JSONObject lAchievements = lAchievementData.GetField("Achievements");
		for(int i = 0; i < lAchievements.list.Count; i ++) {
			AddAchievement(lAchievements.list[i]);
		}
	}
	
	private void SaveAchievements() {
		JSONObject lObjects = new JSONObject(JSONObject.Type.OBJECT);
		JSONObject lAchievementList = new JSONObject(JSONObject.Type.ARRAY);
		for(int i = 0; i < _AchievementList.Count; i ++) {
			JSONObject lAchievementData = _AchievementList[i].GetAsJSONData();
			lAchievementList.Add(lAchievementData);
		}
		lObjects.AddField("Achievements", lAchievementList);
		PlayerPrefs.SetString(CommonData._AchievementData_Ios, lObjects.Print());
	}
	
	public List<CAchievement> GetAchievements() {
		// Returns the live list, not a copy, so changes made by callers also change what gets
		// saved.
		return _AchievementList;
	}
	
	private void ClearAllCurrentAchievements() {
		_AchievementList.Clear();
	}
	
	
	public void GameStateChanged(eGameState pState) {
		if(pState != eGameState.GameOver) {
			return ;
		}
		foreach(CAchievement lAchievement in _AchievementList)
		{
			lAchievement.OnGameOver();
		}
	}
	#endregion

	#region Override
	void OnApplicationQuit() {
		SaveAchievements();
	}

	void OnApplicationPause(bool pbPause) {
		if(pbPause) {
			SaveAchievements();
		}
	}
	#endregion
}

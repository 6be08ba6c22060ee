/*
 * Tracks progress toward one achievement. CheckAchievement counts reported items of the collection
 * type and fails on the excluded type. OnGameOver reports a completion to the host page and resets
 * per-run progress. InitWithData and GetAsJSONData move the saved fields to and from JSON.
 */
using System;
using CJSON;
using UnityEngine;

public class CAchievement 
{
    public string _AchievementId = "1";
	public string _Description = "Description";
	public string _CollectionType = "Type";
	public string _NonCollectionType = "Type";
	public int _RequiredCount = 1;
    public int _CollectedCount = 0;
	public bool _Completed = false;
    public bool _SingleRun = false;
	public bool _Failed = false;
    public bool _Notification = false;

    private float mProgress = 0.0f;

    public bool CheckAchievement(string pType, int pCount)
    {
		if(_Failed || _Completed)
		{ 
            return false;
        }
		// Progress is clamped at the requirement: with 4 needed and 3 held, reporting 2 gives 4
		// and completes the achievement.
		if(pType == _CollectionType)
		{
            _CollectedCount += pCount;
            if(_CollectedCount >= _RequiredCount)
            { 
                _CollectedCount = _RequiredCount;
                _Completed = true;
            }
            // The float cast keeps the fraction, so 3 of 5 gives 0.6 rather than 0.
            mProgress = (float)_CollectedCount / _RequiredCount;
        }

		// This runs after counting, so a type equal to both strings counts and then fails the
		// achievement.
		if(pType == _NonCollectionType)
		{
            _Failed = true;
        }

        return _Completed;
    }

    public void InitWithData(JSONObject tAchievementData)
    {
        _AchievementId = tAchievementData.GetField("AchievementId").str;
        Debug.Log("Achievemnt id " + _AchievementId);
        _Description = tAchievementData.GetField("Description").str;
        _CollectionType = tAchievementData.GetField("CollectionType").str;
        _NonCollectionType = tAchievementData.GetField("NonCollectionType").str;
        _RequiredCount = (int)tAchievementData.GetField("RequiredCount").n;
        // Reads the CollectionCount key into _CollectedCount, and GetAsJSONData writes the same
        // key names. _Failed and _Notification are not read here and keep their current values.
        _CollectedCount = (int)tAchievementData.GetField("CollectionCount").n;
        _Completed = tAchievementData.GetField("Completed").b;
        _SingleRun = tAchievementData.GetField("SingleRun").b;

        mProgress = (float)_CollectedCount / _RequiredCount;
    }   

    public void OnGameOver()
    {
        // The host page is told once, at the first game over after completion. Otherwise a single-run
        // achievement loses its count, and a failed one is reset so it can be tried again next
        // run.
        if(_Completed && !_Notification) 
        {
            _Notification = true;
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, _AchievementId, null);
        }
        else
        {
            if(_SingleRun)
            {
                _CollectedCount = 0;
            }
            if(_Failed)
            {
                _CollectedCount = 0;
                _Failed = false;
            }
            if(!_Completed)
            {

            }
        }
    }

    public JSONObject GetAsJSONData()
    {
        JSONObject tJSONE = new JSONObject(JSONObject.Type.OBJECT);

        tJSONE.AddField("AchievementId" , _AchievementId);
        tJSONE.AddField("Description" , _Description);
        tJSONE.AddField("CollectionType" , _CollectionType);
        tJSONE.AddField("NonCollectionType" , _NonCollectionType);
        tJSONE.AddField("RequiredCount" , _RequiredCount);
        tJSONE.AddField("CollectionCount" , _CollectedCount);
        tJSONE.AddField("Completed" , _Completed);
        tJSONE.AddField("SingleRun" , _SingleRun);

        return tJSONE;
    }
}

/*
 * Tracks progress toward one mission. CheckObjective counts reported items of its type and
 * completes the mission at the required count; ObjectiveHandler flags the completion once
 * through _Notification. ResetForSingleRun starts a single-run mission not yet completed again
 * from 0. InitWithData and GetAsJSONData move the saved fields to and from JSON.
 */
public class Objective
{
	public string _Description = "Description";
	public string _ObjectiveType = "Type";
	public int _RequiredCount = 1;
	public int _CollectedCount = 0;
	public bool _Completed = false;
	public bool _SingleRun = false;
	public bool _Notification = false;

	public bool CheckObjective(string pType, int pCount)
	{
		if(_Completed)
		{
			return false;
		}
		if(pType == _ObjectiveType)
		{
			_CollectedCount += pCount;
			if(_CollectedCount >= _RequiredCount)
			{
				_CollectedCount = _RequiredCount;
				_Completed = true;
			}
		}
		return _Completed;
	}

	public void ResetForSingleRun()
	{
		if(_SingleRun && !_Completed)
		{
			_CollectedCount = 0;
		}
	}

	public void InitWithData(JSONObject tObjectiveData)
	{
		_Description = tObjectiveData.GetField("Description").str;
		_ObjectiveType = tObjectiveData.GetField("ObjectiveType").str;
		_RequiredCount = (int)tObjectiveData.GetField("RequiredCount").n;
		_CollectedCount = (int)tObjectiveData.GetField("CollectionCount").n;
		_Completed = tObjectiveData.GetField("Completed").b;
		_SingleRun = tObjectiveData.GetField("SingleRun").b;
	}

	public JSONObject GetAsJSONData()
	{
		JSONObject tJSON = new JSONObject(JSONObject.Type.OBJECT);

		tJSON.AddField("Description", _Description);
		tJSON.AddField("ObjectiveType", _ObjectiveType);
		tJSON.AddField("RequiredCount", _RequiredCount);
		tJSON.AddField("CollectionCount", _CollectedCount);
		tJSON.AddField("Completed", _Completed);
		tJSON.AddField("SingleRun", _SingleRun);

		return tJSON;
	}
}

/*
 * Holds the current set of objectives, updates them from game events, and stores them in
 * PlayerPrefs between sessions. Instance is created lazily on its own DontDestroyOnLoad object. It
 * either restores the saved set and its number, or loads set 1 from the ObjectiveData resource.
 * Each OnObjectiveUpdate forwards the event to the achievement handler, lets every unfinished
 * objective check it, raises a pop-up for objectives that have just completed, and moves to the
 * next set once all are done. Progress is saved on quit and when the app is paused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ObjectiveHandler : MonoBehaviour
{
    private static ObjectiveHandler _Instance;
    private List<Objective> _ObjectiveList;

    private int mCurObjectiveSet             = 0;
    private int mTotalObjectiveSets          = 12;
    /// <summary>
    /// A scratch list reused by each OnObjectiveUpdate to collect the objectives completed by that
    /// update.
    /// </summary>
    private List<Objective> tCompletedObjectives = new List<Objective>();

    public static ObjectiveHandler Instance
    {
        get
        {
            if( _Instance == null )
            {
                GameObject tGameObject = new GameObject();

                tGameObject.name       = "ObjectiveHandler";
                DontDestroyOnLoad( tGameObject );
                _Instance = tGameObject.AddComponent<ObjectiveHandler>();
                // Initialize runs here, right after the component is added, so _ObjectiveList
                // exists before any caller uses it.
                _Instance.Initialize();
            }
            return _Instance;
        }
    }

    public void Initialize()
    {
        _ObjectiveList = new List<Objective>();
        string tSavedData = null;
        // Any stored value selects the saved path; without one, play starts at set 1.
        if( PlayerPrefs.HasKey( CommonData._ObjectiveData ) )
        {
            tSavedData = PlayerPrefs.GetString( CommonData._ObjectiveData );
        }

        if( tSavedData != null )
        {
            LoadSavedObjectiveSet();
        }
        else
        {
            mCurObjectiveSet = 1;
            LoadObjectiveSet( mCurObjectiveSet );
        }
    }

    public void OnObjectiveUpdate( string pType, int pCount )
    {
        // Until objectives are loaded, events are dropped entirely, achievements included.
        if( _ObjectiveList.Count > 0 )
        {
            CAchievementHandler.Instance.OnAchievementUpdate( pType, pCount );

            tCompletedObjectives.Clear();
            foreach( Objective tObjective in _ObjectiveList )
            {
                if( tObjective._Completed == false )
                {
                    tObjective.CheckObjective( pType, pCount );

                    // _Notification records that the pop-up was raised, so it is shown at most
                    // once per objective.
                    if( tObjective._Completed && tObjective._Notification == false )
                    {
                        tObjective._Notification = true;
                        tCompletedObjectives.Add( tObjective );
                    }
                }
            }

            if( tCompletedObjectives.Count > 0 )
            {
                Debug.Log( "Completed missions " + tCompletedObjectives.Count );
                foreach( Objective tObjective in tCompletedObjectives )
                {
                    RuntimeMissionsHandler.Instance.LoadPopUp( tObjective._Description );
                }
            }

            // Advancing happens inside this update, so the next set loads right after the pop-ups
            // are requested.
            if( Instance.CheckAllObjectivesComplete() )
            {
                Instance.LoadNextObjectiveSet();
            }
        }
    }

    private void AddObjective( JSONObject tObjectiveData )
    {
        Objective tObjective = new Objective();
        tObjective.InitWithData( tObjectiveData );
        _ObjectiveList.Add( tObjective );
    }

    public bool CheckAllObjectivesComplete()
    {
        bool tResult = true;
        // An empty list counts as not complete, so an empty set never triggers
        // LoadNextObjectiveSet. Otherwise a single unfinished objective makes the result false.
        if( _ObjectiveList.Count > 0 )
        {
            for( int i = 0; i < _ObjectiveList.Count; i++ )
            {
                if( _ObjectiveList[i]._Completed == false )
                {
                    tResult = false;
                }
            }
        }
        else
        {
            tResult = false;
        }
        return tResult;
    }

    public void LoadNextObjectiveSet()
    {
        // The Missionset achievement is updated when leaving set 4, before the number is
        // incremented.
        if( mCurObjectiveSet == 4 )
        {
            CAchievementHandler.Instance.OnAchievementUpdate( "Missionset", 5 );
        }
        mCurObjectiveSet++;

        // Example: at set 12 the number becomes 13, is clamped back to 12, and the final set is
        // reloaded from the resource, which resets its objectives.
        if( mCurObjectiveSet > mTotalObjectiveSets )
        {
            mCurObjectiveSet = mTotalObjectiveSets;
        }
        LoadObjectiveSet( mCurObjectiveSet );
    }

    private void LoadObjectiveSet( int pSetNumber )
    {
        ClearAllCurrentObjectives();
        // The whole ObjectiveData text asset is parsed on each load, and the field for the
        // requested set is picked. Example: set 3 reads ObjectiveSet_3.
        TextAsset tData = Resources.Load( "ObjectiveData" ) as TextAsset;
        JSONObject tJSONObj = new JSONObject( tData.text );
        JSONObject tObjectives = tJSONObj.GetField("ObjectiveSet_" + pSetNumber);
        Debug.Log( tObjectives.Print( ) );
        for( int i = 0; i < tObjectives.list.Count; i++ )
        {
            AddObjective( tObjectives.list[i] );
        }

        Debug.Log( "SetNum : " + pSetNumber );
        // The multiplier follows the set number only for sets 1 to 9. From set 10 on, the last
        // stored value is kept.
        if( pSetNumber < 10 )
        {
            PlayerPrefs.SetInt( "MultiplierCount", pSetNumber );
        }
        // The multiplier is read back from PlayerPrefs, so the stored value also applies when no
        // new one was written.
        GamePlayVariables._Multiplier = PlayerPrefs.GetInt( "MultiplierCount" );
    }

    private void LoadSavedObjectiveSet()
    {
        ClearAllCurrentObjectives();
        JSONObject tJSONObj = new JSONObject( PlayerPrefs.GetString( CommonData._ObjectiveData ) );
        // The stored number is cast to int to recover the set number written by SaveObjectives.
        mCurObjectiveSet = ( int )tJSONObj.GetField( "ObjectiveSetNumber" ).n;
        JSONObject tObjectives = tJSONObj.GetField( "Objectives" );
        for( int i = 0; i < tObjectives.list.Count; i++ )
        {
            AddObjective( tObjectives.list[i] );
        }
    }

    private void SaveObjectives()
    {
        JSONObject tJSON = new JSONObject( JSONObject.Type.OBJECT );
        JSONObject tList = new JSONObject( JSONObject.Type.ARRAY );
        // The saved layout is ObjectiveSetNumber plus an Objectives array holding each objective's
        // own JSON, which LoadSavedObjectiveSet reads back.
        tJSON.AddField( "ObjectiveSetNumber", mCurObjectiveSet );

        for( int i = 0; i < _ObjectiveList.Count; i++ )
        {
            tList.Add( _ObjectiveList[i].GetAsJSONData() );
        }
        tJSON.AddField( "Objectives", tList );

        PlayerPrefs.SetString( CommonData._ObjectiveData, tJSON.Print() );
    }

    public List<Objective> GetObjectives()
    {
        // Returns the live list, not a copy, so callers see and can change the handler's
        // objectives.
        return _ObjectiveList;
    }

    private void ClearAllCurrentObjectives()
    {
        _ObjectiveList.Clear();
    }

    public void GameStateChanged( eGameState pState )
    {
        switch( pState )
        {
        // Both Play and GameOver reset every objective's per-run progress; other states are
        // ignored.
        case eGameState.Play:
            foreach( Objective tObjective in _ObjectiveList )
            {
                tObjective.ResetForSingleRun();
            }
            break;
        case eGameState.GameOver:
            foreach( Objective tObjective in _ObjectiveList )
            {
                tObjective.ResetForSingleRun();
            }
            break;
        }
    }

    void OnApplicationQuit()
    {
        SaveObjectives();
    }

    void OnApplicationPause( bool pbPause )
    {
        // Saves only when pausing, not when resuming.
        if( pbPause )
        {
            SaveObjectives();
        }
    }
}

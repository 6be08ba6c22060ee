/*
 * Provides base movement for pooled flying objects that travel along waypoints owned by path
 * components. The pool's state-change event drives setup and reset through StateChanged:
 * activation registers the object with its current path, snaps it to the nearest waypoint and
 * plans the first leg. On each fixed step CustomUpdate advances along the planned leg.
 * MoveToWayPointIndex then plans the next leg, hopping to the following path component at the end
 * of a list or waiting until one exists. Subclasses call Init and CustomUpdate and adjust mfSpeed,
 * which sets the pace of each newly planned leg.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyingObject : MonoBehaviour 
{
    protected PathComponent mCurrentPathComponent;
    protected CPoolObject mPoolObjScr;
    protected WayPoints mWayPoints;

    protected Transform mTransform;

    protected Transform mPlayerTransform;
    protected Player mPlayer;

    protected Vector3 mDestinationPos = new Vector3(0.0f,0.0f,0.0f);
    /// <summary>
    /// World-space velocity of the current leg, in units per second. mfMoveTime holds how long that
    /// leg lasts.
    /// </summary>
    protected Vector3 mMoveVector = new Vector3(0.0f,0.0f,0.0f);

    protected eFlyObjectMode meFlyObjectMode;

    protected float mfMoveCount;
    protected int miWayPointIndex;
    protected bool mbMove;

    protected ePoolObjectState meState = ePoolObjectState.InActive;

    protected bool mbChaseActive;
    protected bool mbWaitingForWayPoint;

    /// <summary>
    /// World height used for waypoints while the player is in fly mode.
    /// </summary>
    protected float mfFlyModeHeight = 2.9f;

    protected float mfMoveTime = 1.0f; 
    public float mfTargetSpeed = 18.0f;
    public float mfSpeed = 18.0f;
    
    protected int miDifficulty = 1;

    protected Vector3 tTranslateVector = new Vector3(0.0f,0.0f,0.0f);

    void Awake()
    {
        Init();
    }

    public void Init() 
    {
        mTransform = this.transform;
        mPoolObjScr = this.GetComponent<CPoolObject>();
        // The subscription happens only when a CPoolObject sits on the same object. Without one,
        // StateChanged never runs and meState stays InActive.
        if(mPoolObjScr)
        { 
            mPoolObjScr._StateChangeEvent += StateChanged;
        }
    }

    public PathComponent CurrentPath
    {
        get
        {
            return mCurrentPathComponent;
        }
        set
        {
            mCurrentPathComponent = value;
        }
    }

    public float Speed
    {
        get
        {
            return mfSpeed;
        }
        set
        {
            mfSpeed = value;
        }
    }

    protected void StateChanged(ePoolObjectState pState)
    {
        meState = pState;

        switch(pState)
        {
            case ePoolObjectState.InActive:
            {
                mWayPoints = null;
                meFlyObjectMode = eFlyObjectMode.None;
                mbChaseActive = false;
                mbWaitingForWayPoint = false;
            }
            break;

            case ePoolObjectState.Active:
            {
                // CurrentPath must be assigned before the pool switches to Active, because it is
                // used here without a null check.
                mCurrentPathComponent._PooledObjectList.Add(mPoolObjScr);
                mCurrentPathComponent._FlyingObjects.Add(this);

                mWayPoints = mCurrentPathComponent._WayPointSystem.GetWayPointsForDifficulty(miDifficulty);

                // Init the fly
                mbWaitingForWayPoint = false;
                // Starts at the waypoint nearest the spawn point and heads straight for the one
                // after it.
                miWayPointIndex = mWayPoints.GetNearestWayPointIndexTo(mTransform.position);
                Vector3 tDestPos = mWayPoints.GetWayPointAtIndex(miWayPointIndex);

                if(GamePlayVariables._PlayerFlyMode)
                { 
                    tDestPos.y += mfFlyModeHeight;
                }
                mTransform.position = tDestPos;
                MoveToWayPointIndex(++miWayPointIndex);

                mfSpeed = GamePlayVariables._Player._Speed;
                // MoveToWayPointIndex divides leg length by mfSpeed, so a stopped player gives 1
                // here instead of 0.
                if(mfSpeed == 0.0f)
                {
                    mfSpeed = 1.0f;
                }

                meFlyObjectMode = eFlyObjectMode.Fly_Free;
                mbChaseActive = false;
                
                mfTargetSpeed = mfSpeed;
            }
            break;

            case ePoolObjectState.Consumed:
            {
                mCurrentPathComponent = null;
                mbMove = false;

                mWayPoints = null;
                meFlyObjectMode = eFlyObjectMode.None;

                mfSpeed = 0.0f;
                mfTargetSpeed = 0.0f;

                mbChaseActive = false;
                mbWaitingForWayPoint = false;
            }
            break;

            case ePoolObjectState.Free:
            {
                mCurrentPathComponent = null;
                mbMove = false;

                mWayPoints = null;
                meFlyObjectMode = eFlyObjectMode.None;

                mfSpeed = 0.0f;
                mfTargetSpeed = 0.0f;

                mbChaseActive = false;
                mbWaitingForWayPoint = false;
            }
            break;
        }
    }

    protected void CustomUpdate()
    {
        if (GamePlayVariables._PlayerDead)
        {
            return;
        }

        // if FireFly is waiting on waypoint related things
        // to populate, wait a bit for them to populate and return
        if(mbWaitingForWayPoint)
        {
            // Polls each fixed step for a following path. Once one appears, the index already past
            // the end takes the path-switch branch of MoveToWayPointIndex.
            PathComponent tPath = mCurrentPathComponent.NextPathComponent;
            if(tPath != null)
            {
                MoveToWayPointIndex(++miWayPointIndex);
                mbWaitingForWayPoint = false;
            }
        }

		if(mbMove && meState == ePoolObjectState.Active)
		{
			// Leg example: 10 units at speed 20 give mfMoveTime 0.5 s and a velocity of 20
			// units/s, so with a 0.02 s fixed step it takes about 25 steps before the next
			// waypoint is planned.
			float tDT = Time.fixedDeltaTime;
			mfMoveCount += tDT;
        
            tTranslateVector.Set(mMoveVector.x * tDT,
			                     mMoveVector.y * tDT,
			                     mMoveVector.z * tDT
								 );
			mTransform.Translate(tTranslateVector, Space.World);

			if(mfMoveCount >= mfMoveTime)
			{
				mfMoveCount = 0.0f;
				mbMove = false;
                MoveToWayPointIndex(++miWayPointIndex);
			}
		}
    }

    protected void MoveToWayPointIndex(int pIndex)
    {
        if(mWayPoints == null) return;

        // The firefly has traveled through all the way points
        // in this path component. It should move onto the next 
        // component if it exists or wait for the next one to populate
        if(pIndex >= mWayPoints._WayPointArr.Count)
        {
            // Past the last waypoint, the object moves its registration from the old component's
            // lists to the next component and restarts there at index 0. With no next component it
            // sets the waiting flag and stays put until CustomUpdate sees one.
            PathComponent tPathComp = mCurrentPathComponent.NextPathComponent;

            // We've hit a dead-end. no other path component exists
            // Put this flying object to sleep and wait for another one to pop up.
            if(tPathComp != null)
            {
                mCurrentPathComponent._PooledObjectList.Remove(mPoolObjScr);
                mCurrentPathComponent._FlyingObjects.Remove(this);

                mCurrentPathComponent = tPathComp;
                mCurrentPathComponent._PooledObjectList.Add(mPoolObjScr);
                mCurrentPathComponent._FlyingObjects.Add(this);

                mWayPoints = mCurrentPathComponent._WayPointSystem.GetWayPointsForDifficulty(miDifficulty);

                miWayPointIndex = 0;
            }
            else
            {
                mbWaitingForWayPoint = true;
                return;
            }
        }
        else
        {
            miWayPointIndex = pIndex;
        }

        Vector3 tCurrentPos = mTransform.position;
        mDestinationPos = mWayPoints.GetWayPointAtIndex(miWayPointIndex);

        if(GamePlayVariables._PlayerFlyMode)
        { 
            // In fly mode each waypoint's height is replaced by the fly height, not offset by it.
            mDestinationPos.y = mfFlyModeHeight;   
        }

        Vector3 tDiff = mDestinationPos - tCurrentPos;
        // Leg duration is fixed by the speed at planning time, so changes to mfSpeed during the
        // leg do not alter it.
        mfMoveTime = Vector3.Magnitude(tDiff) / mfSpeed;

        mMoveVector = tDiff / mfMoveTime;

        mbMove = true;
    }

    public void ParentPathComponentRemoved()
    {
        // Marks the pooled object Free. Nothing happens if there is no CPoolObject.
        if(mPoolObjScr != null)
        {
            mPoolObjScr.State = ePoolObjectState.Free;
        }
    }
}

/*
 * Gives a collectible a random red shade and a speed that reacts to the player. Update compares
 * the squared distance to the player with two thresholds and picks a target speed for the current
 * fly mode, while FixedUpdate runs the inherited waypoint movement. After a fixed span of chasing
 * the fly tires. Touching the player sends CollectedFirefly with the fly's position and marks the
 * pooled object Consumed.
 */
using UnityEngine;

public class FireFly : FlyingObject 
{
    float mChaseCount;

    Vector3 tPosDiff = new Vector3(0.0f,0.0f,0.0f);

    float tFlyFastValue = 1.1f;
    float tFlyMediumValue = 0.8f;
    float tFlySlowValue = 0.5f;

    public float _ChaseDuration = 5.0f;
    /// <summary>
    /// These values are compared with squared distance, so 100 means 10 units and 150 about 12.2.
    /// The fly enters Fly_Away within the far value but returns to it from Fly_Normal only within
    /// the near one, so the mode does not flip back and forth on a single boundary.
    /// </summary>
    public float _SqDistNear = 100.0f;
    public float _SqDistFar = 150.0f;

	void Awake() 
    {
        Init();

        // Color
        Mesh objMesh = this.GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = objMesh.vertices;
        Color[] tColors = new Color[vertices.Length];
        // Only the red channel is random, so each instance gets its own shade between black and
        // red, written to every vertex.
        Color myColor = new Color(Random.Range(0.0f, 1.0f), 0.0f, 0.0f);

        for(int i = 0; i < vertices.Length; ++i)
        {
            tColors[i] = myColor;
        }
        objMesh.colors = tColors;
	}

    void OnTriggerEnter(Collider other) 
    {
        if (other.CompareTag("Player") && !GamePlayVariables._PlayerDead)
        {
            other.BroadcastMessage("CollectedFirefly", mTransform.position);
            if(mPoolObjScr != null)
            { 
                mPoolObjScr.State = ePoolObjectState.Consumed;
            }
        }
    }

	void FixedUpdate() 
    {
        CustomUpdate();
    }

    void Update()
    {
        float tDT = Time.deltaTime;

        // Fire fly hasn't done initializing yet
        if(mPlayer == null || meState != ePoolObjectState.Active)
        {
            // mPlayer not initialized yet
            mPlayer = GamePlayVariables._Player;
            // Steering waits until the shared player exists and the pool has made this object
            // Active. Until then each frame only retries caching the player.
            if(mPlayer != null)
            {
                mPlayerTransform = mPlayer.transform;
            }
            return;
        }

        Vector3 tObjectPos = mTransform.position;
        Vector3 tPlayerPos = mPlayerTransform.position;
        tPosDiff.Set((tObjectPos.x - tPlayerPos.x), 
                     (tObjectPos.y - tPlayerPos.y), 
                     (tObjectPos.z- tPlayerPos.z));

        float tsqMag = Vector3.SqrMagnitude(tPosDiff);

        // Check if FireFly has left behind the Player.
        if(tPosDiff.z < 0 && meFlyObjectMode != eFlyObjectMode.Fly_Left_Behind)
        {
            // Fly_Left_Behind has no case of its own in MaintainTargetSpeed, so it falls to the
            // default target of zero.
            meFlyObjectMode = eFlyObjectMode.Fly_Left_Behind;
        }

        CheckIfFlyIsTired();

        MaintainTargetSpeed(tsqMag, tDT);
    }

    void MaintainTargetSpeed(float pSqMag, float dt)
    {
        // Chase player since he has come near.
        if(pSqMag <= _SqDistFar && !mbChaseActive)
        {
            mbChaseActive = true;
            mChaseCount = 0.0f;
            meFlyObjectMode = eFlyObjectMode.Fly_Away;
        }

        float tChaseMultiplier = 0;
        switch(meFlyObjectMode)
        {
            case eFlyObjectMode.Fly_Free:
            {
                mfTargetSpeed = mPlayer._Speed * tFlyMediumValue;
            }
            break;
            case eFlyObjectMode.Fly_Away:
            {
                // Fly at a normal speed
                if(pSqMag > _SqDistFar)
                {
                    meFlyObjectMode = eFlyObjectMode.Fly_Normal;

                    tChaseMultiplier = tFlySlowValue + Random.Range(0.0f, tFlySlowValue * 0.1f);
                    mfTargetSpeed = mPlayer._Speed * tChaseMultiplier;
                }
                // Fly Faster
                else
                {
                    mfTargetSpeed = mPlayer._Speed * tFlyFastValue;
                }    
            }
            break;
            case eFlyObjectMode.Fly_Normal:
            {
                // Chasing after passing in front of player.
                if(pSqMag < _SqDistNear)
                {
                    meFlyObjectMode = eFlyObjectMode.Fly_Away;

                    // A random bonus of up to 10 percent makes the multiplier 1.1 to 1.21. While
                    // the fly stays within _SqDistFar, the next frame's Fly_Away branch replaces
                    // it with the plain 1.1.
                    tChaseMultiplier = tFlyFastValue + Random.Range(0.0f, tFlyFastValue * 0.1f);
                    mfTargetSpeed = mPlayer._Speed * tChaseMultiplier;
                }
                // Fly at a normal speed.
                else
                {
                    mfTargetSpeed = mPlayer._Speed * tFlySlowValue;
                }   
            }
            break;
            case eFlyObjectMode.Fly_Tired:
            {
                mfTargetSpeed = mPlayer._Speed * tFlySlowValue;
            }
            break;
            default:
            {
                mfTargetSpeed = 0.0f;
            }
            break;
        }
        if(mfSpeed != mfTargetSpeed)
        {
            // Each frame closes a dt fraction of the gap, so the speed eases in: speed 20, target
            // 22 and dt 0.02 give 20.04. The new speed only shapes motion when the next waypoint
            // leg is planned.
            mfSpeed += (mfTargetSpeed - mfSpeed) * dt;
        }
    }

    void CheckIfFlyIsTired()
    {
        if(mbChaseActive && meFlyObjectMode != eFlyObjectMode.Fly_Tired)
        {
            mChaseCount += Time.deltaTime;
            // Chase time accrues in frame time from the first approach until tiring. At the
            // default 5 seconds the fly switches to Fly_Tired, which MaintainTargetSpeed holds at
            // half the player's speed.
            if(mChaseCount >= _ChaseDuration)
            {
                mChaseCount = 0.0f;
                meFlyObjectMode = eFlyObjectMode.Fly_Tired;
                mfTargetSpeed = mPlayer._Speed * tFlySlowValue;
            }
        }
    }
}

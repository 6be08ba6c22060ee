/*
 * Drives a power-up pickup with the same approach, chase and tiring speed rules as the collectible
 * flies, on top of the inherited waypoint movement run from FixedUpdate. When the player touches
 * it, it sends ActivatePowerUp and CollectedPowerUp with its type and a 10-second duration, then
 * marks its pooled object Consumed. Unlike the fly, its target speed never drops below 1.
 */
using UnityEngine;

public class PowerUp : FlyingObject
{
    float mChaseCount;

    Vector3 tPosDiff = new Vector3(0.0f,0.0f,0.0f);

    float tFlyFastValue = 1.1f;
    float tFlyMediumValue = 0.8f;
    float tFlySlowValue = 0.5f;

    public ePowerUpType _PowerUpType;

    public float _ChaseDuration = 5.0f;
    public float _SqDistNear = 100.0f;
    /// <summary>
    /// These are squared distances, about 10 and 12.2 units. The chase starts within the far one,
    /// and a power-up in Fly_Normal returns to Fly_Away only inside the near one.
    /// </summary>
    public float _SqDistFar = 150.0f;

	void Awake()
    {
        Init();
	}

	void OnTriggerEnter(Collider other) 
    {
        if (other.CompareTag("Player") && !GamePlayVariables._PlayerDead) 
		{
            // The same data object goes to both messages, and the duration is 10 for every
            // power-up type.
            ActivatePUData tPU = new ActivatePUData();
            tPU._Type = this._PowerUpType;
            tPU._Duration = 10.0f;

            other.BroadcastMessage("ActivatePowerUp", tPU);
			other.BroadcastMessage("CollectedPowerUp", tPU);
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
        // Nothing is steered until the shared player is found and the pool has made this object
        // Active.
        if(mPlayer == null || meState != ePoolObjectState.Active)
        {
            mPlayer = GamePlayVariables._Player;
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

        // Check if PowerUp has left behind the Player.
        if(tPosDiff.z < 0 && meFlyObjectMode != eFlyObjectMode.Fly_Left_Behind)
        {
            // Once the power-up is behind the player in z, its mode becomes Fly_Left_Behind, which
            // the switch below sends to the default target of 1.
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

                    // The slow multiplier lands between 0.5 and 0.55.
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
                mfTargetSpeed = 1.0f;
            }
            break;
        }

        // The floor also covers a slow or stopped player: at player speed 1.5 the tired target of
        // 0.75 is raised to 1.
        if(mfTargetSpeed <= 1.0f)
        {
            mfTargetSpeed = 1.0f;
        }
        if(mfSpeed != mfTargetSpeed)
        {
            // Each frame closes a dt fraction of the gap: speed 10, target 1 and dt 0.1 give 9.1.
            mfSpeed += (mfTargetSpeed - mfSpeed) * dt;
        }
    }

    void CheckIfFlyIsTired()
    {
        if(mbChaseActive && meFlyObjectMode != eFlyObjectMode.Fly_Tired)
        {
            mChaseCount += Time.deltaTime;
            // After _ChaseDuration seconds of frame time since the chase began, the power-up tires
            // and its target becomes half the player's speed.
            if(mChaseCount >= _ChaseDuration)
            {
                mChaseCount = 0.0f;
                meFlyObjectMode = eFlyObjectMode.Fly_Tired;
                mfTargetSpeed = mPlayer._Speed * tFlySlowValue;
            }
        }
    }
}

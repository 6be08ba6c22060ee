/*
 * Drives the runner character. Awake spawns the chosen model and registers with GameHandler.
 * ControlReceived turns key or swipe commands into state changes, and FixedUpdate turns the
 * current state into rigidbody velocity on each physics tick. Two state machines run side by side:
 * meState covers vertical motion and life (running, jumping, falling, rolling, dead, flight rise),
 * and meLaneState covers sideways lane shifts, which can overlap any vertical state. Ground
 * collisions end jumps. PlayerHitObstacle either uses up a power-up or kills the player and
 * schedules the revive popup. The power-up setters change jump height, gravity, collider trigger
 * mode and shared GamePlayVariables flags.
 */
using UnityEngine;
using System;

using TorlaDex.CAction;

public class Player : MonoBehaviour, PlayerControlInterface, GameHandlerListnerInterface
{
	public GameObject[] _PlayerPrefabs;
	public ColliderDataForState[] _ColliderData;
	public ColliderDataForState _DefaultColliderData;
	
	public float _LaneShiftDuration = 1.0f;
	public float _SlideDuration = 1.0f;
	public float _TurnAroundSpeed = 1.0f;
	public float _Speed = 2.0f;
	public float _LaneWidth = 2.0f;
	public float _JumpAplitude = 5.0f;
	public AnimationCurve _JumpeEase;
	public float _FlyUpDuration = 1.0f;
	
	/// <summary>
	/// Fixed step used for fly-up and lane-shift progress instead of the frame time; at the default
	/// 1.0 s durations a shift finishes after 50 increments.
	/// </summary>
	float mfJumpSpeed = 1.8f;
	float mfDeltaTime = 0.02f;
    /// <summary>
    /// Downward velocity applied while running, falling, rolling or dead; SetFlyMode sets it to 0
    /// during flight and back to -8 afterwards.
    /// </summary>
    float mfGravityY = -8.0f;
	
	bool mbOnGround = true;
	
	[HideInInspector]
	public PlayerModel mPlayerModel;
	CapsuleCollider mCollider;
	Transform mTransform;
	Rigidbody mRigidBody;
	Animator mAnimator;
	CSoundManager mSoundManager;
	
	ePlayerState meState;
	ePlayerState2 meLaneState;
	
	/// <summary>
	/// Lane index, kept in -1..1 by the shift checks; a lane's X centre is mPosIndex * _LaneWidth,
	/// so with width 2 the lanes sit at -2, 0 and 2.
	/// </summary>
	int mPosIndex;
	/// <summary>
	/// Progress of the current jump, roll or fly-up in 0..1; reset to 0 whenever one of those
	/// states starts.
	/// </summary>
	float mAnimationCompletion;
	float mLaneShiftCompletion;
	
	float mfTargetStartPosX, mfTargetEndPosX;
	float mfTargetStartPosY, mfTargetEndPosY;
	
	float mJumpValueAngle;
	float mJumpValue;
	
	float mfMoveXDelta;
	float mfMoveYDelta;
	
	bool mbSensorRight;
	bool mbSensorLeft;
	/// <summary>
	/// Set by PlayerHitObstacle so that the next FixedUpdate broadcasts DeactivatePowerUp for the
	/// wings once more.
	/// </summary>
	bool mbDeactivateWingsPower;
	
	bool mbFlyMode;
	bool mbDoubleJumpActive;
	
	bool mbWingsActive;
	PlayerParticle tWingsParticle;
	bool mbInvincibleActive;
	/// <summary>
	/// Cleared in the Tutorial state so that distance travelled there is not added to
	/// GamePlayStats.
	/// </summary>
	bool mbCanSendDistance = true;
	
	int _RewardValue = 1500;
	
	void Awake()
	{
        // A stored CharacterSelected value replaces this random index. When none is stored, the
        // random prefab is used and 0 is saved for later runs. The index must lie within
        // _PlayerPrefabs.
        int tiRand = UnityEngine.Random.Range(0, _PlayerPrefabs.Length);
        if (!PlayerPrefs.HasKey("CharacterSelected"))
        {
            PlayerPrefs.SetInt("CharacterSelected", 0);
        }
        else
        {
            tiRand = PlayerPrefs.GetInt("CharacterSelected");
        }
        GameObject tPlayerObject = Instantiate(_PlayerPrefabs[tiRand], transform.position, Quaternion.identity) as GameObject;      
		tPlayerObject.transform.parent = transform;
		
		// Start reads the Animator from this model, so the model has to exist before Start runs.
		mPlayerModel = tPlayerObject.GetComponent<PlayerModel>();
		mCollider = GetComponent<CapsuleCollider>();
		
		GameHandler.Instance.AddListner("Player", this);
		GameHandler.Instance.Initialize();
		GamePlayVariables._Player = this;
	}
	
	void Update()
	{
		// Converts reward score into rewards in steps of _RewardValue, at most one per frame: a
		// reward score of 3200 gives two rewards over two frames and leaves 200.
		if(GamePlayVariables._PlayerScore >= 1 && GamePlayVariables._PlayerRewardScore >= _RewardValue)
		{
			GamePlayVariables._RewardCount++;
			GamePlayVariables._PlayerRewardScore -= _RewardValue;
		}
	}
		
	void Start()
	{
		mAnimator = mPlayerModel.GetComponent<Animator>();
		
		mTransform = transform;
		
		mRigidBody = GetComponent<Rigidbody>();
		
		meState = ePlayerState.Running;
		mAnimator.SetInteger("PlayerState", (int)meState);
		
        mSoundManager = CSoundManager.Instance;

        // Picks one of two background tracks with equal odds; the int overload of Range excludes
        // the upper bound 2.
        int tRand = UnityEngine.Random.Range(0, 2);

        if (tRand == 0)
            mSoundManager.MusicPlayer.Play("BG_Music_1");
        else
            mSoundManager.MusicPlayer.Play("BG_Music_2");
        
	}
	Vector3 _TranslatePosition = new Vector3(0f, 0f, 0f);
	Vector3 _RigidBodyVelocity = new Vector3(0f, 0f, 0f);
	
	void FixedUpdate()
	{
		// Every handled state below overwrites all three components, so unhandled states such as
		// BonusAnimation keep the rigidbody's current velocity.
		_RigidBodyVelocity = mRigidBody.velocity;
		
		// Inside FixedUpdate, Time.deltaTime returns the fixed physics step.
		float tDeltaTime = Time.deltaTime;
		
		float t = 1f;
		
		Vector3 tPos;
		
		bool tbMove = false;
		
		switch(meState)
		{
		case ePlayerState.Running:
			
			_RigidBodyVelocity.Set(0f, mfGravityY, _Speed);
			
			break;
			
		case ePlayerState.Jumping:
			
			// With mfJumpSpeed 1.8 the ease curve is sampled over about 0.56 s. Its value times
			// _JumpAplitude is the upward speed, so a curve value of 0.4 with amplitude 5 gives 2
			// units/s. At completion the player switches to FreeFall under mfGravityY until a
			// ground collision lands it.
			mAnimationCompletion += tDeltaTime * mfJumpSpeed;
			
			t = _JumpeEase.Evaluate(mAnimationCompletion);
			
			if(mAnimationCompletion >= 1f)
			{
				t = _JumpeEase.Evaluate(1f);
				
				meState = ePlayerState.FreeFall;
			}
			
			mJumpValue = t;
			
			mJumpValue *= _JumpAplitude;
			
			_RigidBodyVelocity.Set(0f, mJumpValue, _Speed);
			
			break;
			
		case ePlayerState.FreeFall:
			
			_RigidBodyVelocity.Set(0f, mfGravityY, _Speed);
			
			break;
			
		case ePlayerState.Roll:
			
			// A roll lasts _SlideDuration seconds; when it ends, the Running animation and
			// collider shape are restored.
			mAnimationCompletion += tDeltaTime / _SlideDuration;

            _RigidBodyVelocity.Set(0f, mfGravityY, _Speed);

            if (mAnimationCompletion >= 1f)
			{
				mAnimationCompletion = 0f;
				
				meState = ePlayerState.Running;
				mAnimator.SetInteger("PlayerState", (int)meState);
				
				SetColliderDataForState(meState);
			}
			
			break;
			
		case ePlayerState.Dead:
			
			_RigidBodyVelocity.Set(0f, mfGravityY, 0f);
			
			break;
			
		case ePlayerState.BonusAnimationStart:
			
			// Rises from mfTargetStartPosY to mfTargetEndPosY by translating mfMoveYDelta units/s
			// while forward speed continues. At completion Y snaps to the target to remove
			// leftover error, and the state moves to BonusAnimation.
			_RigidBodyVelocity.Set(0f, 0f, _Speed);

                mAnimationCompletion += mfDeltaTime / _FlyUpDuration;

                tPos = mTransform.position;

			if(mAnimationCompletion >= 1f)
			{
				mAnimationCompletion = 0f;
				
				meState = ePlayerState.BonusAnimation;
				
				mAnimator.SetInteger("PlayerState", (int)meState);
				
				tPos.y = mfTargetEndPosY;
				mTransform.position = tPos;
				
				_TranslatePosition.y = 0f;
			}
			else
			{
				_TranslatePosition.y = mfMoveYDelta * tDeltaTime;
				
				tbMove = true;
			}
			
			break;
			
		default:
			
			break;
		}
		
		mRigidBody.velocity = _RigidBodyVelocity;
		
		switch(meLaneState)
		{
		case ePlayerState2.MoveRight:
		case ePlayerState2.MoveLeft:
			
			// X moves at mfMoveXDelta units/s. On completion X snaps to the lane centre so that
			// accumulated steps cannot leave the player off-lane; while running, the animation
			// time follows the shift progress.
			mLaneShiftCompletion += mfDeltaTime / _LaneShiftDuration;
			
			if(mLaneShiftCompletion >= 1f)
			{
				tPos = mTransform.position;

				mLaneShiftCompletion = 1.0f;
				
				meLaneState = ePlayerState2.Normal;

                if (meState == ePlayerState.Running)
                {
                    mAnimator.SetInteger("PlayerState", (int)meState);
                }
                
				tPos.x = mfTargetEndPosX;
				mTransform.position = tPos;
				
				_TranslatePosition.x = 0f;
			}
			else
			{
				_TranslatePosition.x = mfMoveXDelta * tDeltaTime;
				
				tbMove = true;

                if (meState == ePlayerState.Running)
                {
                    mAnimator.ForceStateNormalizedTime(mLaneShiftCompletion);
                }
            }
			
			break;
		}
		
		// Translate works in the object's local space and only runs while a lane shift or fly-up
		// is in progress.
		if(tbMove)
			mTransform.Translate(_TranslatePosition);
		
		// The distance added is forward speed times the step; for example, speed 2 at a 0.02 s
		// step adds 0.04.
		if(mbCanSendDistance)
			GamePlayStats.AddDistance (_RigidBodyVelocity.z * Time.deltaTime);
		
		if(mbDeactivateWingsPower)
		{
			mbDeactivateWingsPower = false;
			BroadcastMessage("DeactivatePowerUp", "PowerUpWings");
		}
	}
	
	public void ControlReceived(ePlayerInputType pInputType)
	{
		// A dead player ignores all input until Revive restores Running.
		if(meState == ePlayerState.Dead) return;
		
		switch(pInputType)
		{
		case ePlayerInputType.Jump:
			
			// Jumping is allowed only from Running or Roll, and never in fly mode, so a jump
			// cannot restart mid-air; a jump from Roll cuts the roll short.
			if(meState == ePlayerState.Running ||
				meState == ePlayerState.Roll)
			{
				if(!mbFlyMode)
				{
					meState = ePlayerState.Jumping;
					mAnimator.SetInteger("PlayerState", (int)meState);
					mAnimator.SetInteger("RandomType", UnityEngine.Random.Range(0, 3));
					mAnimator.SetTrigger("InputTrigger");

					mAnimationCompletion = 0f;

					// The extra height of a double jump comes from SetDoubleJumpActive raising
					// _JumpAplitude; here only its effects and sound differ.
					if(mbDoubleJumpActive)
					{
						PlayParticleWith("HighJumpParticlePoolHandler", new Vector3(0.0f, 0.1f, 0.5f));
						CSoundManager.Instance.SFXPlayer.Play("FR_Double_Jump");
					}					
					else
					{
						ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Jump_Normal, 1);
						CSoundManager.Instance.SFXPlayer.Play("FR_Jump");
					}
				}
			}
			
			break;
		case ePlayerInputType.Roll:
			
			// A roll can start from any state outside fly mode, including mid-jump, where it
			// replaces the jump and applies gravity. The slide sound plays only when not already
			// rolling, while a repeated roll restarts its timer.
			if(!mbFlyMode)
			{
				if(meState != ePlayerState.Roll)
				{
					CSoundManager.Instance.SFXPlayer.Play("FR_Slide");
				}
				meState = ePlayerState.Roll;
				mAnimator.SetInteger("PlayerState", (int)meState);
				mAnimator.SetTrigger("InputTrigger");
				
				mAnimationCompletion = 0f;
				
				if(mPosIndex == 0)
				{
					ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Slide_MiddleLane, 1);
				}
			}
			
			break;
		case ePlayerInputType.JumpLeft:
			
			// Shifts left only from lane 0 or 1 and when the left sensor is clear. The speed
			// covers the remaining distance from the current X in _LaneShiftDuration; for example,
			// X 0.5 to lane -1 at width 2 and duration 1 gives -2.5 units/s.
			if(mPosIndex > -1 && !mbSensorLeft)
			{
				mfTargetStartPosX = mTransform.position.x;
				mPosIndex--;
				mfTargetEndPosX = mPosIndex * _LaneWidth;
				
				mfMoveXDelta = (mfTargetEndPosX - mfTargetStartPosX) / _LaneShiftDuration;
				
				meLaneState = ePlayerState2.MoveLeft;
				mLaneShiftCompletion = 0f;
				
				if(meState == ePlayerState.Running)
				{
					// Raw animator state values are used for the sideways moves while running.
					mAnimator.SetInteger("PlayerState", 7);
					mAnimator.SetTrigger("InputTrigger");
				}
				if(meState == ePlayerState.Running)
				{
					CSoundManager.Instance.SFXPlayer.Play("FR_Jump");
				}
			}
			
			break;
		case ePlayerInputType.JumpRight:
			
			// Mirrors the left shift: allowed from lanes -1 and 0 when the right sensor is clear.
			if(mPosIndex < 1  && !mbSensorRight)
			{
				mfTargetStartPosX = mTransform.position.x;
				mPosIndex++;
				mfTargetEndPosX = mPosIndex * _LaneWidth;
				
				mfMoveXDelta = (mfTargetEndPosX - mfTargetStartPosX) / _LaneShiftDuration;
				
				meLaneState = ePlayerState2.MoveRight;
				mLaneShiftCompletion = 0f;
				
				if(meState == ePlayerState.Running)
				{
					mAnimator.SetInteger("PlayerState", 8);
					mAnimator.SetTrigger("InputTrigger");
				}
				if(meState == ePlayerState.Running)
				{
					CSoundManager.Instance.SFXPlayer.Play("FR_Jump");
				}
			}
			
			break;
		case ePlayerInputType.DoubleTap:
			
			break;
		}
		
		// The collider shape is refreshed after every input, ignored ones included, to match the
		// state now in effect.
		SetColliderDataForState(meState);
	}
	
	#region PlayerControlInterface implementation
	
	void PlayerControlInterface.OnControlReceived(ePlayerInputType pInputType)
	{
		ControlReceived(pInputType);
	}
	
	#endregion
	
	/// <summary>
	/// Landing on Ground ends a jump or fall; in other states it only updates mbOnGround. It also
	/// clears the shared fly-mode flag.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		Collider tOtherCollider = collision.collider;
		
		bool tbPlaftormHit = tOtherCollider.CompareTag("Ground");
		
		if(tbPlaftormHit)
		{			
			if(meState == ePlayerState.Jumping ||
				meState == ePlayerState.FreeFall)
			{
				mAnimationCompletion = 0f;
				
				meState = ePlayerState.Running;
				mAnimator.SetInteger("PlayerState", (int)meState);
				SetColliderDataForState(meState);
			}
			
			mbOnGround = true;
			
			if(GamePlayVariables._PlayerFlyMode)
			{
				GamePlayVariables._PlayerFlyMode = false;
			}
		}
	}
	
	void OnCollisionExit(Collision collision)
	{
		if(collision.collider.CompareTag("Ground"))
		{
			mbOnGround = false;
		}
	}
	
	void PlayerHitObstacle(Vector3 tContactPoint)
	{
		// Wings absorb the hit and are used up, and invincibility passes through. Otherwise a
		// living player dies, and further hits after death are ignored.
		if(GamePlayVariables._PlayerWings)
		{
			PlayParticleWith("CollectPowerParticlePoolHandler", new Vector3(0.0f, 0.7f, 0.5f));
			CSoundManager.Instance.SFXPlayer.Play("FR_CrashWithWings");
			ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Pass_Through_Wings, 1);
			mbDeactivateWingsPower = true;
			BroadcastMessage("DeactivatePowerUp", "PowerUpWings");
		}
		else if(GamePlayVariables._PlayerInvincible)
		{
			ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Pass_Through_Invincible, 1);
		}
		else if(meState != ePlayerState.Dead)
		{
			GameHandler.Instance.SetState(eGameState.GameOver);
			
			BroadcastMessage("DeactivateCurrentPowerUp");
			
			// Crash particles are offset toward the contact point in X and Y only.
			Vector3 tDelta = tContactPoint - mTransform.position;
			tDelta.z = 0.0f;
			CSoundManager.Instance.SFXPlayer.Play("FR_Obstacle");
			PlayParticleWith("CrashParticlePoolHandler", tDelta);
			
			mAnimationCompletion = 0.0f;
			
			meState = ePlayerState.Dead;
			meLaneState = ePlayerState2.Normal;
			
			mAnimator.SetInteger("PlayerState", (int)meState);
			
			GamePlayVariables._PlayerDead = true;
			GamePlayVariables._CamLookAtPlayer = true;

            // After a one-second delay, LoadRevive opens the revive popup.
            CCallFunc tCFCall = CCallFunc.CallBackWith(LoadRevive);
            CDelayTime tCDTime = CDelayTime.Delay(1.0f);

            CSequence tCSequence = CSequence.SequenceWithActions(tCDTime, tCFCall);
            CActionSet.CreateAndRunWithMainAction(tCSequence, null, eActionUpdateMode.Update_FPSDependant);
        }
	}
	
	void LoadRevive()
	{
		GamePlayVariables._GamePlayItemsManager.LoadRevivePopUp();
	}
	
	public void CollectedFirefly(Vector3 tPosition)
	{
		PlayParticleWith("CollectParticlePoolHandler", new Vector3(0.0f, 0.0f, 0.0f));
		PlayParticleWith("FireFlyCatchParticlePoolHandler", new Vector3(0.0f, 0.7f, 0.2f));
		
		GamePlayStats.CollectedFireFly();
		
		CSoundManager.Instance.SFXPlayer.Play("FR_Collect_FireFly");
	}
	
	public void CollectedPowerUp(ActivatePUData pData)
	{
		PlayParticleWith("CollectPowerParticlePoolHandler", new Vector3(0.0f, 0.7f, 0.5f));
		
		GamePlayStats.CollectedPowerUp(pData._Type);

        CSoundManager.Instance.SFXPlayer.Play("FR_Collect_PowerUp");
    }
	
	public void PlayParticleWith(string pPoolHandlerName, Vector3 pOffset)
	{
		// When the pool returns null, no particle is shown. A pooled object needs a PlayerParticle
		// component, which follows mTransform at pOffset.
		CPoolHandler tPH = CPoolHandlerManager.Instance.GetHandler(pPoolHandlerName);
		
		CPoolObject tPO = tPH.GetPooledObject();
		
		if(tPO != null)
		{
			tPO.transform.position = mTransform.position;
			
			PlayerParticle tPP = tPO.GetComponent<PlayerParticle>();
			tPP.SetTarget(mTransform, pOffset);
			
			tPO.State = ePoolObjectState.Active;
		}
	}
	
	void GameOver()
	{
		GameHandler.Instance.SetState(eGameState.GameOver);
		GamePlayVariables._GamePlayItemsManager.LoadGameOverScreen();
	}
	
	void PlayerForceJump()
	{
		meState = ePlayerState.Jumping;
		mAnimator.SetInteger("PlayerState", (int)meState);
		mAnimator.SetTrigger("InputTrigger");
		
		mAnimationCompletion = 0f;
	}
	
	void SetColliderDataForState(ePlayerState pState)
	{
		// The last matching entry in _ColliderData wins; states without an entry use
		// _DefaultColliderData.
		ColliderDataForState tData = null;
		
		for(int i = 0;i < _ColliderData.Length;i++)
		{
			if(_ColliderData[i]._State == pState)
			{
				tData = _ColliderData[i];
			}
		}
		
		if(tData == null) tData = _DefaultColliderData;
		
		mCollider.radius = tData._Radius;
		mCollider.center = tData._Center;
		mCollider.height = tData._Height;
	}
	
	/// <summary>
	/// Acts only when the mode changes. Entering flight zeroes gravity, makes the collider a
	/// trigger so OnCollisionEnter stops firing, and starts the rise to Y 2.2 over _FlyUpDuration;
	/// from Y 0.5 with duration 1 the rise speed is 1.7 units/s. Leaving restores gravity and a
	/// solid collider, starts a jump that ends in FreeFall, and turns off any PlayerSpeedUp boost.
	/// </summary>
	public void SetFlyMode(bool pbState)
	{
		if(mbFlyMode != pbState)
		{
			mbFlyMode = pbState;
			
			if(mbFlyMode)
			{
				mfGravityY =  0.0f;
				mbFlyMode = true;
				
				mAnimationCompletion = 0.0f;
				
				meState = ePlayerState.BonusAnimationStart;
				
				mAnimator.SetInteger("PlayerState", (int)meState);
				mAnimator.SetTrigger("BonusTrigger");
				
				mCollider.isTrigger = true;
				
				mfTargetStartPosY = mTransform.position.y;
				mfTargetEndPosY = 2.2f;
				
				mfMoveYDelta = (mfTargetEndPosY - mfTargetStartPosY) / _FlyUpDuration;
				
				GamePlayVariables._PlayerFlyMode = true;
			}
			else
			{
                mfGravityY = -8.0f;

                mbFlyMode = false;
				mCollider.isTrigger = false;
				
				meState = ePlayerState.Jumping;
				
				mAnimator.SetInteger("PlayerState", (int)meState);
				mAnimator.SetInteger("RandomType", UnityEngine.Random.Range(0, 3));
				mAnimator.SetTrigger("InputTrigger");
				
				mAnimationCompletion = 0.0f;
				
				PlayerSpeedUp tSpeedUp = GetComponent<PlayerSpeedUp>();
				
				if(tSpeedUp != null) tSpeedUp.SetBoost(false);
			}
		}
	}
	
	public void SetDoubleJumpActive(bool pbActive)
	{
		if(mbDoubleJumpActive != pbActive)
		{
			mbDoubleJumpActive = pbActive;
			
			if(mbDoubleJumpActive)
			{
				// Overrides the inspector value: double jump raises the jump amplitude from 5 to
				// 10.
				_JumpAplitude = 10f;
			}
			else
			{
				_JumpAplitude = 5f;
			}
			
			mAnimator.SetBool("DoubleJump", mbDoubleJumpActive);
		}
	}

	/// <summary>
	/// Acts only on change and mirrors the state into GamePlayVariables._PlayerWings, which
	/// PlayerHitObstacle reads. A wings particle is taken from the pool and kept in tWingsParticle
	/// so it can be stopped later; otherwise an existing one is stopped and released.
	/// </summary>
	public void SetWingsActive(bool pbActive)
	{
		if(mbWingsActive != pbActive)
		{
			mbWingsActive = pbActive;
			
			GamePlayVariables._PlayerWings = pbActive;
			
			mAnimator.SetBool("WingsActive", mbWingsActive);

			if(mbWingsActive && tWingsParticle == null)
			{
				CPoolHandler tPH = CPoolHandlerManager.Instance.GetHandler("WingsParticlePoolHandler");
				
				CPoolObject tPO = tPH.GetPooledObject();
				
				if(tPO != null)
				{
					tPO.transform.position = mTransform.position;
					
					PlayerParticle tPP = tPO.GetComponent<PlayerParticle>();
					tPP.SetTarget(mTransform, new Vector3(0f, 1.3f, 0f));
					
					tWingsParticle = tPP;
					
					tPO.State = ePoolObjectState.Active;
				}
			}
			else if(tWingsParticle != null)
			{
				tWingsParticle.StopParticle();
				tWingsParticle = null;
			}
		}
	}
	
	public void SetInvincibleActive(bool pbActive)
	{
		if(mbInvincibleActive != pbActive)
		{
			mbInvincibleActive = pbActive;
			
			GamePlayVariables._PlayerInvincible = pbActive;
		}
	}
	
	#region REVIVE PLAYER
	
	/// <summary>
	/// Only a dead player can revive. Play state resumes, and the lane-shift logic slides the
	/// player back to the centre of lane mPosIndex. A 3 s invincibility power-up is then broadcast
	/// to this object and its children.
	/// </summary>
	public void Revive()
	{
		if(meState == ePlayerState.Dead)
		{	
			GameHandler.Instance.SetState(eGameState.Play);
			
			meState = ePlayerState.Running;
			mAnimator.SetInteger("PlayerState", (int)meState);
			
			GamePlayVariables._PlayerDead = false;
			GamePlayVariables._CamLookAtPlayer = false;
			
			mfTargetStartPosX = mTransform.position.x;
			mfTargetEndPosX = mPosIndex * _LaneWidth;
			
			mfMoveXDelta = (mfTargetEndPosX - mfTargetStartPosX) / _LaneShiftDuration;
			
			meLaneState = ePlayerState2.MoveLeft;
			mLaneShiftCompletion = 0f;
			
			ActivatePUData tData = new ActivatePUData();
			tData._Type = ePowerUpType.PowerUp_Invincibility;
			tData._Duration = 3.0f;
			
			BroadcastMessage("ActivatePowerUp", tData);
		}
	}
	
	#endregion
	
	/// <summary>
	/// Power-ups start by message: ActivatePowerUp reaches every component on this object and its
	/// children that handles it.
	/// </summary>
	public void ActivateWings()
	{
		ActivatePUData tData = new ActivatePUData();
		
		tData._Type = ePowerUpType.PowerUp_Wings;
		tData._Duration = 15.0f;
		
		BroadcastMessage("ActivatePowerUp",  tData);
	}
	
	public void ActivateHeadStart()
	{
		// A head start combines a speed boost, when PlayerSpeedUp is present, with a 15 s
		// butterfly power-up.
		PlayerSpeedUp tSU = GetComponent<PlayerSpeedUp>();
		
		if(tSU != null)
		{
			tSU.SetBoost(true);
		}
		
		ActivatePUData tData = new ActivatePUData();
		
		tData._Type = ePowerUpType.PowerUp_Butterfly;
		tData._Duration = 15.0f;
		
		BroadcastMessage("ActivatePowerUp",  tData);
	}
	
	#region GameHandlerListnerInterface implementation
	
	void GameHandlerListnerInterface.GameStateChanged(eGameState pState)
	{
		if(pState == eGameState.Tutorial)
		{
			mbCanSendDistance = false;
		}
		else
		{
			mbCanSendDistance = true;
		}
	}
	
	#endregion
}

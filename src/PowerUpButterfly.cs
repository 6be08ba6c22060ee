/*
 * On activation, the butterfly plays sounds, starts its fly animation, and puts the player in fly
 * and invincible mode, following the player for _Duration. When time runs out, it deactivates,
 * which through the activator triggers its exit, and it grants a 3-second invincibility. It
 * destroys itself after a one-second exit.
 */
using UnityEngine;

public class PowerUpButterfly : ActivePowerUp 
{
	private Player mPlayer = null;

	private Animator mAnimator = null;

	private Transform mPlayerTransform = null;

	private eButterFlyState meState = eButterFlyState.Idle;
	private float mfCount = 0.0f;
	private float mfExitTime = 1.0f;
	
	private Vector3 tCurPos = new Vector3(0.0f, 0.0f, 0.0f);

	public AudioClip _WingsFlap = null;

  public override void ActivateForPlayer(Player pPlayer, System.Action<ActivePowerUp> pCallBack)
	{
    mCallBack = pCallBack;
    
    CSoundManager.Instance.SFXPlayer.Play("FR_Laugh");
    if(!CSoundManager.Instance.SFXPlayer.Mute)
    {
      // The AudioSource clip plays one second later, and only when SFX are not muted.
      GetComponent<AudioSource>().PlayDelayed(1.0f);
    }
    
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_Butterfly, true);
		
		mAnimator = GetComponent<Animator>();
		
		mAnimator.SetTrigger("Start");
		meState = eButterFlyState.Fly;
		
		mPlayer = pPlayer;
		mPlayer.SetFlyMode(true);
    mPlayer.SetInvincibleActive(true);
		mPlayerTransform = pPlayer.transform;
		
		mfCount = 0.0f;
	}
	
	public override void Reset()
	{
		mfCount = 0.0f;
	}
	
	public override void Deactivate()
	{
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_Butterfly, false);
 	  mPlayer.SetInvincibleActive(false);
		mPlayer.SetFlyMode(false);
    mCallBack(this);
	}
	
	
	void Update()
	{
		if(meState == eButterFlyState.Fly)
		{
			mfCount += Time.deltaTime;
			FollowPlayer();
			if(mfCount >= _Duration)
			{
				mfCount = 0.0f;
				// Deactivate runs before the broadcast, so the activator has already cleared its
				// slot and the new invincibility does not deactivate this power-up again.
				Deactivate();
				
				ActivatePUData tData = new ActivatePUData();
				tData._Type = ePowerUpType.PowerUp_Invincibility;
				tData._Duration = 3.0f;
				mPlayer.BroadcastMessage("ActivatePowerUp", tData);
			}
			else
			{
				GamePlayStats.SetPowerUpCompletion(mfCount / _Duration);
			}
		}
		else if(meState > eButterFlyState.Fly)
		{
			mfCount += Time.deltaTime;
			FollowAboveGround();
			if(mfCount >= mfExitTime)
			{
				mfCount = 0.0f;
				Destroy(gameObject);
			}
		}
	}
	
	void FollowPlayer()
	{
		tCurPos = mPlayerTransform.position;
		transform.position = tCurPos;
	}


	/// <summary>
	/// Matches the player's x and z but keeps the height of the last FollowPlayer position.
	/// </summary>
	void FollowAboveGround()
	{
		Vector3 tPlayerPos = mPlayerTransform.position;
		
		tCurPos.x = tPlayerPos.x;
		tCurPos.z = tPlayerPos.z;
		transform.position = tCurPos;
	}

	
	/// <summary>
	/// Replaces the base destroy so the End animation can play; Update destroys the object after
	/// mfExitTime.
	/// </summary>
	public override void RemovePowerUp()
	{
		meState = eButterFlyState.Exit;
		
		mAnimator.SetTrigger("End");
		mPlayer.SetFlyMode(false);
	  	mfCount = 0.0f;
	}
	
	private enum eButterFlyState
	{
		Idle = 0,
		Start,
		Fly,
		Exit
	}
}

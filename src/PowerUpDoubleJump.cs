/*
 * Enables double jump and sets the global _PowerUpActive flag for _Duration seconds, reporting
 * progress each frame. It then clears both and notifies the activator.
 */
using UnityEngine;

public class PowerUpDoubleJump : ActivePowerUp 
{
  private Player mPlayer = null;
 
	private float mfCount = 0.0f;

	public override void ActivateForPlayer(Player pPlayer, System.Action<ActivePowerUp> pCallBack)
	{
		mCallBack = pCallBack;
		
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_DoubleJump, true);
		GamePlayVariables._PowerUpActive = true;
		
		mPlayer = pPlayer;
		mPlayer.SetDoubleJumpActive(true);
	}
	
	public override void Reset()
	{
		mfCount = 0.0f;
	}
	
	public override void Deactivate()
	{
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_DoubleJump, false);
		
		mPlayer.SetDoubleJumpActive(false);
		GamePlayVariables._PowerUpActive = false;
        mCallBack(this);
	}
	
	
	void Update()
	{
		mfCount += Time.deltaTime;
		if(mfCount >= _Duration)
		{
			// The counter is reset before Deactivate, so a later Update starts a fresh interval
			// instead of deactivating again.
			mfCount = 0.0f;
			Deactivate();
		}
		else
		{
			GamePlayStats.SetPowerUpCompletion(mfCount / _Duration);
		}
	}
}

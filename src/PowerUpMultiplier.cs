/*
 * Sets the global score multiplier to 2 for _Duration seconds while reporting progress. It then
 * sets the multiplier back to 1 and notifies the activator through the stored callback.
 */
using UnityEngine;

public class PowerUpMultiplier : ActivePowerUp 
{
  private Player mPlayer = null;
  private float mfCount = 0.0f;

	public override void ActivateForPlayer(Player pPlayer, System.Action<ActivePowerUp> pCallBack)
	{
		mCallBack = pCallBack;

		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_2X, true);

		mPlayer = pPlayer;
		
		GamePlayVariables._Multiplier = 2;
	}
	
	public override void Reset()
	{
		mfCount = 0.0f;
	}
	
	public override void Deactivate()
	{
    	// Sets the multiplier to a fixed 1 rather than a saved earlier value.
    	GamePlayVariables._Multiplier = 1;
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_2X, false);
    	mCallBack(this);
	}

	void Update () 
	{
    	mfCount += Time.deltaTime;
		if(mfCount >= _Duration)
		{
			Deactivate();
		}
		else
		{
		  GamePlayStats.SetPowerUpCompletion(mfCount / _Duration);
		}
	}
}

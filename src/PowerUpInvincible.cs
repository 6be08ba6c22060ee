/*
 * Makes the player and its model invincible for _Duration seconds, reporting progress each frame.
 * During the last _BlinkDuration seconds, it toggles the model's invincible look as a warning,
 * then turns both off and notifies the activator. Reset restores the look and restarts the timer.
 */
using UnityEngine;

public class PowerUpInvincible : ActivePowerUp 
{
  private Player mPlayer = null;
  private PlayerModel mPlayerModel = null;
  private float mfCount = 0.0f;
  private float mfCountBlink = 0.0f;
  private bool mbBlink = false;
  public float _BlinkDuration = 2.0f;
  public int _BlinksBeforeDisable = 3;
  private float mfBlinkTime = 0.1f;

	public override void ActivateForPlayer(Player pPlayer, System.Action<ActivePowerUp> pCallBack)
	{
		mCallBack = pCallBack;
		
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_Invincibility, true);
		
		mPlayer = pPlayer;
    mPlayerModel = pPlayer.mPlayerModel;
    mPlayer.SetInvincibleActive(true);
    mPlayerModel.SetInvincibleActive(true);
    mbBlink = true;
		
		mfCount = 0.0f;
    // Interval between toggles; the defaults give 2 / 3 ≈ 0.67 s.
    mfBlinkTime = _BlinkDuration / _BlinksBeforeDisable;
	}
	
	public override void Reset()
	{
    mPlayerModel.SetInvincibleActive(true);
    mbBlink = true;
		mfCount = 0.0f;
	}
	
	public override void Deactivate()
	{
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_Invincibility, false);
		
    mPlayer.SetInvincibleActive(false);
    mPlayerModel.SetInvincibleActive(false);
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
      // With _Duration 10, blinking starts at 8 s.
      if(mfCount >= _Duration - _BlinkDuration)
      {
        mfCountBlink += Time.deltaTime;
        if(mfCountBlink >= mfBlinkTime)
        {
          mbBlink = !mbBlink;
          mPlayerModel.SetInvincibleActive(mbBlink);
          mfCountBlink = 0.0f;
        }
      }
		  GamePlayStats.SetPowerUpCompletion(mfCount / _Duration);
		}
	}
}

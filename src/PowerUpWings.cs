/*
 * Enables wings on the player and its model for _Duration seconds. During the final _BlinkDuration
 * seconds, it toggles the model's wings as a warning. It then turns them off, notifies the
 * activator and credits one Wings objective.
 */
using UnityEngine;

public class PowerUpWings : ActivePowerUp 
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
		
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_Wings, true);
		
    mPlayer = pPlayer;
    mPlayer.SetWingsActive(true);
    mPlayerModel = pPlayer.mPlayerModel;
    mPlayerModel.SetWingsActive(true);
    mbBlink = true;
    mfCount = 0.0f;
    // Toggle interval; the defaults give 2 / 3 ≈ 0.67 s, about three toggles in the warning
    // window.
    mfBlinkTime = _BlinkDuration / _BlinksBeforeDisable;
	}
	
	public override void Reset()
	{
    mPlayerModel.SetWingsActive(true);
    mbBlink = true;
		mfCount = 0.0f;
	}

	public override void Deactivate()
	{
		GamePlayStats.SetPowerUpActive(ePowerUpType.PowerUp_Wings, false);
    	mPlayer.SetWingsActive(false);
    	mPlayerModel.SetWingsActive(false);
        mCallBack(this);
	}

	void Update () 
	{
    mfCount += Time.deltaTime;
    if(mfCount >= _Duration)
    {
      Deactivate();
      // The objective is credited only when the wings run out on their own, not when another
      // power-up deactivates them early.
      ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Wings, 1);
    }
    else if(mfCount >= _Duration - _BlinkDuration)
    {
      mfCountBlink += Time.deltaTime;
      if(mfCountBlink >= mfBlinkTime)
      {
        mbBlink = !mbBlink;
        mPlayerModel.SetWingsActive(mbBlink);
        mfCountBlink = 0.0f;
      }
      GamePlayStats.SetPowerUpCompletion(mfCount / _Duration);
    }
    else
    {
		  GamePlayStats.SetPowerUpCompletion(mfCount / _Duration);
    }
	}	
}

/*
 * Ramps the player's speed from the base speed up to base plus _SpeedUp over _SpeedUpTime seconds,
 * with _BoostSpeed added on top. SetBoost switches the boost between 10 and 0.
 */
using UnityEngine;

public class PlayerSpeedUp : MonoBehaviour 
{
  private Player mPlayer = null;
  private float mfBaseSpeed = 0.0f;
  public float _SpeedUp = 8.0f;
  public float _BoostSpeed = 2.0f;

  private float mfCount = 0.0f;
  private float mfTime = 0.0f;

  public float _SpeedUpTime = 120.0f;

  private bool mbSpeedUp = false;

  private bool mbBoost = false;

	void Start () 
	{
		mPlayer = GetComponent<Player>();
    mfBaseSpeed = mPlayer._Speed;
    mbSpeedUp = true;
	}

	void Update () 
	{
    if(mbSpeedUp)
    {
      mfCount += Time.deltaTime;
      // Only whole seconds count. With the defaults, at 60 s the speed is base + 2 + 8 × 0.5 =
      // base + 6, and it reaches base + 10 at 120 s.
      if(mfCount >= 1.0f)
      {
        mfCount = 1.0f;
        mfTime += mfCount;
        mfCount = 0.0f;
        
        if(mfTime >= _SpeedUpTime)
        {
          mfTime = _SpeedUpTime;
          mbSpeedUp = false;
        }
        
        mPlayer._Speed = mfBaseSpeed + _BoostSpeed + (_SpeedUp * (mfTime / _SpeedUpTime));
      }
    }
	}

  public void SetBoost(bool pBoost)
  {
    if(mbBoost != pBoost)
    {
      mbBoost = pBoost;
      if(mbBoost)
      {
        _BoostSpeed = 10.0f;
      }
      else
      {
        _BoostSpeed = 0.0f;
      }
      
      // During the ramp, a new boost value is picked up at the next one-second step.
      if(!mbSpeedUp)
      {
        mPlayer._Speed = mfBaseSpeed + _SpeedUp + _BoostSpeed;
      }
    }
  }
}

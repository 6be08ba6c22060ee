/*
 * Per-player power-up dispatcher. ActivatePowerUp maps an ePowerUpType to a named prefab in
 * _PowerUps; Treasure instead plays a pooled particle and awards score and coins.
 * ActivatePowerUpWith keeps at most one ActivePowerUp alive, and finished power-ups report through
 * CurrentPowerUpComplete, which removes them and clears the slot.
 */
using UnityEngine;


[System.Serializable]
public class ActivatePUData
{
	public ePowerUpType _Type;
	public float _Duration = 10.0f;
}


[System.Serializable]
public class PowerUpData
{
	public string _PowerUpName;

  public GameObject _PowerUpPrefab = null;
}


public class PlayerPowerUpActivator : MonoBehaviour 
{
	public PowerUpData[] _PowerUps = null;
  
  private Player mPlayer = null;
  private ActivePowerUp mActivePowerUp = null;

  void Awake()
  {
    mPlayer = GetComponent<Player>();
  }

  /// <summary>
  /// Callbacks from any power-up other than the current one are ignored, so an old instance cannot
  /// clear its replacement's slot.
  /// </summary>
  void CurrentPowerUpComplete(ActivePowerUp tPowerUp)
  {
    if(mActivePowerUp == tPowerUp)
    {
      tPowerUp.RemovePowerUp();
      mActivePowerUp = null;
    }
  }


  public void DeactivatePowerUp(string pPowerUpName)
  {
    if(mActivePowerUp != null && mActivePowerUp._PowerUpName == pPowerUpName)
    {
      DeactivateCurrentPowerUp();
    }
  }

  public void DeactivateCurrentPowerUp()
  {
    if(mActivePowerUp != null)
    {
      mActivePowerUp.Deactivate();
    }
  }
	
	
	public void ActivatePowerUp(ActivatePUData pData)
	{
		ePowerUpType tType = pData._Type;
		float tfTime = pData._Duration;
		switch(tType)
		{
			case ePowerUpType.PowerUp_2X:
				ActivatePowerUpWith("PowerUpMultiplier", mPlayer, tfTime);
			break;


			case ePowerUpType.PowerUp_Butterfly:
				ActivatePowerUpWith("PowerUpButterFly", mPlayer, tfTime);
			break;


			case ePowerUpType.PowerUp_DoubleJump:
				ActivatePowerUpWith("PowerUpDoubleJump", mPlayer, tfTime);
			break;


			case ePowerUpType.PowerUp_Invincibility:
				ActivatePowerUpWith("PowerUpInvincibility", mPlayer, tfTime);
			break;


			case ePowerUpType.PowerUp_Wings:
				ActivatePowerUpWith("PowerUpWings", mPlayer, tfTime);
			break;
			
			
			case ePowerUpType.PowerUp_Treasure:
				// Checkout sets the object InActive, which clears any old particle target.
				// Position and target are therefore set after it, and Active is set last.
				CPoolHandler tHandler = CPoolHandlerManager.Instance.GetHandler("CollectParticlePoolHandler");
				CPoolObject tPooledObj = tHandler.GetPooledObject();
				if(tPooledObj != null)
				{
					tPooledObj.transform.position = mPlayer.transform.position;
					PlayerParticle tParticle = tPooledObj.GetComponent((typeof(PlayerParticle))) as PlayerParticle;
					tParticle.SetTarget(mPlayer.transform, new Vector3(0.0f, 0.0f, 0.0f));
					tPooledObj.State = ePoolObjectState.Active;
				}

				GamePlayStats.AddScore(1000);
				GamePlayStats.AddCoin(50);
			break;
		}
	}

	public void ActivatePowerUpWith(string pPowerUpName, Player pPlayer, float tDuration)
	{
    float tfDuration = 10.0f;
    // A value of -1 requests the upgraded duration: 10 s plus 3 s per stored level, so level 2
    // gives 16 s; a missing level key is stored as 0.
    if(tDuration == -1.0f)
    {
      int tUpgradeLevel = 0;
      if(PlayerPrefs.HasKey(pPowerUpName + "_Level"))
      {
        tUpgradeLevel = PlayerPrefs.GetInt(pPowerUpName + "_Level");
      }
      else
      {
        PlayerPrefs.SetInt(pPowerUpName + "_Level", 0);
      }
      tfDuration += 3 * tUpgradeLevel;
    }
    else
    {
      tfDuration = tDuration;
    }

    bool tbProceed = false;
    
    // Any running power-up is deactivated first; the subclasses' Deactivate calls
    // CurrentPowerUpComplete, which clears mActivePowerUp before the new one is assigned.
    if(mActivePowerUp != null)
    {
      if(mActivePowerUp._PowerUpName == pPowerUpName)
      {
        mActivePowerUp.Deactivate();
        tbProceed = true;
      }
      else
      {
        mActivePowerUp.Deactivate();
        tbProceed = true;
      }
    }
    else
    {
      tbProceed = true;
    }
    
    if(tbProceed)
    {
      // The first matching name wins; if no entry matches, nothing is created.
      for(int i = 0; i < _PowerUps.Length; ++i)
      {
        if(_PowerUps[i]._PowerUpName == pPowerUpName)
        {
          GameObject tObject = GameObject.Instantiate(_PowerUps[i]._PowerUpPrefab, transform.position, Quaternion.identity) as GameObject;
          mActivePowerUp = tObject.GetComponent((typeof(ActivePowerUp))) as ActivePowerUp;
          mActivePowerUp._PowerUpName = pPowerUpName;
          mActivePowerUp._Duration = tfDuration;
          mActivePowerUp.ActivateForPlayer(pPlayer, CurrentPowerUpComplete);
          break;
        }
      }
    }
	}
}

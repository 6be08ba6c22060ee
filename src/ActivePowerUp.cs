/*
 * Base class for timed player power-ups. PlayerPowerUpActivator instantiates a subclass, sets its
 * name and duration, then calls ActivateForPlayer. RemovePowerUp destroys the object.
 */
using UnityEngine;

public class ActivePowerUp : MonoBehaviour 
{
  [HideInInspector]
	public string _PowerUpName;
	public float _Duration = 0.0f;

  public System.Action<ActivePowerUp> mCallBack = null;

	public virtual void ActivateForPlayer(Player pPlayer, System.Action<ActivePowerUp> pCallBack)
	{
  }

  public virtual void Reset()
  {
  }

  public virtual void Deactivate()
  {
  }

  public virtual void RemovePowerUp()
  {
    Destroy(gameObject);
  }
}

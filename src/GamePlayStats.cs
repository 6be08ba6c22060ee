using UnityEngine;

public class GamePlayStats {
	/// <summary>
	/// The static interface for updating the UI
	/// </summary>
	public	static GamePlayStatsUpdateInterface _StatsInterface;
	/// <summary>
	/// The _Score.
	/// </summary>
	public	static long				_Score;
	/// <summary>
	/// The _Coins.
	/// </summary>
	public	static long				_Coins;
	/// <summary>
	/// The number of fireflies collected.
	/// </summary>
	public	static int				_FireFlyCollected;
	/// <summary>
	/// The number of power ups collected.
	/// </summary>
	public	static int				_PowerUpCollected;
	/// <summary>
	/// The _Distance.
	/// </summary>
	public	static long				_Distance;
	/// <summary>
	/// The _Time.
	/// </summary>
	public	static double			_Time;
	/// <summary>
	/// The _DistanceScoreRatio.
	/// </summary>
	public	static int				_DistanceScoreRatio = 2;
	/// <summary>
	/// The ms_f distance.
	/// </summary>
	static 	double					mfDistance;
	/// <summary>
	/// The mi_distance score.
	/// </summary>
	static	long					miDistanceScore;

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public static void Reset() {
		_Score 					= 0;
		_Coins					= 0;
		_FireFlyCollected		= 0;
		_PowerUpCollected		= 0;
		_Distance 				= 0;
		_Time					= 0;
		mfDistance				= 0;
		miDistanceScore			= 0;
		_DistanceScoreRatio		= 2;
	}

	/// <summary>
	/// Adds the distance.
	/// </summary>
	/// <param name="tDistance">T distance.</param>
	public static void AddDistance(float tDistance) {
		mfDistance += tDistance;
		
		if(mfDistance >= _DistanceScoreRatio) {
			mfDistance = 0;
			_Distance ++;
		}

		if(_Distance > miDistanceScore) {
			miDistanceScore = _Distance;
			AddScore(1);
			if(GamePlayVariables._PlayerInvincible) {
				ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Distance_Invincible, 1);
			}
			else if(GamePlayVariables._PlayerWings) {
				ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Distance_Wings, 1);
			}
			else {
				ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Distance_Normal, 1);
			}
			mfDistance = 0;
		}
	}

	/// <summary>
	/// Adds the time.
	/// </summary>
	/// <param name="pDeltaTime">P delta time.</param>
	public static void AddTime(float pDeltaTime)
	{
		_Time += pDeltaTime;
	}

	/// <summary>
	/// Sets the power up active.
	/// </summary>
	/// <param name="tPowerUpType">T power up type.</param>
	/// <param name="pState">If set to <c>true</c> p state.</param>
	public static void SetPowerUpActive(ePowerUpType tPowerUpType, bool pState) {
		if(_StatsInterface != null) {
			_StatsInterface.SetPowerUpActive(tPowerUpType, pState);
		}
	}

	/// <summary>
	/// Sets the power up completion.
	/// </summary>
	/// <param name="tProgress">T progress.</param>
	public static void SetPowerUpCompletion(float tProgress) {
		if(_StatsInterface != null) {
			_StatsInterface.SetPowerUpCompletion(tProgress);
		}
	}

	/// <summary>
	/// Collecteds the fire fly.
	/// </summary>
	public static void CollectedFireFly() {
		_FireFlyCollected ++;
		AddScore(100);
		AddCoin(5);
		ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Collect_FireFly, 1);
	}

	/// <summary>
	/// Collecteds the power up.
	/// </summary>
	/// <param name="pType">P type.</param>
	public static void CollectedPowerUp(ePowerUpType pType) {
		_PowerUpCollected ++;
		AddScore(500);
		ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Collect_PowerUp, 1);
		switch(pType) {
		  case ePowerUpType.PowerUp_2X:
			 ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Collect_PowerUp_Multiplier, 1);
			 break;
		  case ePowerUpType.PowerUp_Butterfly:
			 ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Collect_PowerUp_Butterfly, 1);
			 break;
		  case ePowerUpType.PowerUp_DoubleJump:
			 ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Collect_PowerUp_DoubleJump, 1);
			 break;
		  case ePowerUpType.PowerUp_Invincibility:
			 ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Collect_PowerUp_Invincible, 1);
			 break;
		  case ePowerUpType.PowerUp_Treasure:
			 ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Collect_PowerUp_Treasure, 1);
			 break;
		  case ePowerUpType.PowerUp_Wings:
			 ObjectiveHandler.Instance.OnObjectiveUpdate(string.Empty + eObjectiveType.Collect_PowerUp_Wings, 1);
			 break;
		}
	}

	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="pScore">P score.</param>
	public static void AddScore(int pScore) {
		if(_StatsInterface != null) {
			_StatsInterface.AddScore(pScore * GamePlayVariables._Multiplier);
		}
		UpdateObjective(string.Empty + eObjectiveType.Score, pScore * GamePlayVariables._Multiplier);
	}

	/// <summary>
	/// Adds the coin.
	/// </summary>
	/// <param name="pCoins">P coins.</param>
	public static void AddCoin(int pCoins) {
		if(_StatsInterface != null) {
			_StatsInterface.AddCoin(pCoins * GamePlayVariables._AdditionalMultiplier);
		}
		UpdateObjective(string.Empty + eObjectiveType.Collect_Coins, pCoins * GamePlayVariables._AdditionalMultiplier);
	}
	
	/// <summary>
	/// Updates the objective.
	/// </summary>
	/// <param name="pObjectiveType">P objective type.</param>
	/// <param name="pCount">P count.</param>
	public static void UpdateObjective(string pObjectiveType, int pCount) {
		ObjectiveHandler.Instance.OnObjectiveUpdate(pObjectiveType, pCount);
	}
}

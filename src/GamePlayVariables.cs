using UnityEngine;

public class GamePlayVariables : MonoBehaviour {
	#region Singleton
	private static GamePlayVariables _Instance = null;
	public static Player _Player;
	public static PathManager _PathManager;
	public static GamePlayItemsManager _GamePlayItemsManager;
	#endregion

	#region Variables
	/// <summary>
	/// The _ Multiplier.
	/// </summary>
	public	static int	_Multiplier;
	/// <summary>
	/// The _ additional multiplier.
	/// </summary>
	public	static int	_AdditionalMultiplier;
	/// <summary>
	/// Whether the player flys.
	/// </summary>
	public	static bool	_PlayerFlyMode;
	/// <summary>
	/// The _ player dead.
	/// </summary>
	public	static bool _PlayerDead;
	/// <summary>
	/// The _ power up active.
	/// </summary>
	public	static bool _PowerUpActive;
	/// <summary>
	/// The _ cam look at player.
	/// </summary>
	public  static bool _CamLookAtPlayer;
	/// <summary>
	/// The _ player invincible.
	/// </summary>
	public	static bool _PlayerInvincible;
	/// <summary>
	/// The _ player wings.
	/// </summary>
	public	static bool _PlayerWings;
	/// <summary>
	/// The _ player offset z.
	/// </summary>
	public  static float _PlayerOffsetZ;
	/// <summary>
	/// The _ player score.
	/// </summary>
	public	static int _PlayerScore;
	/// <summary>
	/// The _ player reward score.
	/// </summary>
	public	static int _PlayerRewardScore;
	/// <summary>
	/// The _ reward count.
	/// </summary>
	public	static int _RewardCount;
	/// <summary>
	/// The _ player coins.
	/// </summary>
	public	static int _PlayerCoins;
	#endregion

	#region Methods

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public static void Reset() {
		_Multiplier = 1;
		_PlayerFlyMode = false;
		_PlayerDead = false;
		_PowerUpActive = false;
		_CamLookAtPlayer = false;
		_PlayerWings = false;
		_PlayerInvincible = false;
		_PlayerOffsetZ = 0;
		_PlayerScore = 0;
		_PlayerRewardScore = 0;
		_PlayerCoins = 0;
		_AdditionalMultiplier = 1;
		_RewardCount = 0;
	}
	#endregion
}

/*
 * Holds the six upgrades in the order 2X, Butterfly, Invisible, Shoes, Treasure, Wings: each with
 * its level and the price of each level (Treasure and Wings have one price, the head start and
 * wings price). The first four go up to _MaxUpgradeLvl. Levels are read from the prefs the upgrade
 * screens save. _PlayerCoins keeps the last run's coins for the game-over screen; the object lives
 * in the current scene only, so each scene starts with _isCoinUpgraded false.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour {
	#region Singleton
	static UpgradeManager _Instance = null;
	public static UpgradeManager Instance {
		get {
			if(_Instance == null) {
				GameObject lSinglton = new GameObject();
				lSinglton.name = "UpgradeManager";
				_Instance = lSinglton.AddComponent<UpgradeManager>();
				_Instance.Initialize();
			}
			return _Instance;
		}
	}
	#endregion

	#region Types
	[System.Serializable]
	public class CUpgrade {
		public int UpGradeLevel;
		public int[] Values;
	}
	#endregion

	#region Variables
	public CUpgrade[] _Upgrade;
	public int _MaxUpgradeLvl = 5;
	public bool _isCoinUpgraded = false;
	public int _PlayerCoins = 0;

	static readonly string[] mUpgradeKeys = { "2X", "Butterfly", "Invisible", "Shoes", "Treasure", "Wings" };
	#endregion

	#region Methods
	public void Initialize() {
		_Upgrade = new CUpgrade[mUpgradeKeys.Length];
		for(int i = 0; i < _Upgrade.Length; i++) {
			_Upgrade[i] = new CUpgrade();
			_Upgrade[i].UpGradeLevel = PlayerPrefs.GetInt(mUpgradeKeys[i]);
			if(i < 4) {
				_Upgrade[i].Values = new int[] { 250, 500, 1000, 2000, 4000 };
			}
		}
		_Upgrade[4].Values = new int[] { InGameConditions.Instance._CoinsForHeadStart };
		_Upgrade[5].Values = new int[] { InGameConditions.Instance._CoinsForWings };
	}

	public int UpgradeAvailable() {
		int liTotalCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
		int liAvailable = 0;
		for(int i = 0; i < 4; i++) {
			if(_Upgrade[i].UpGradeLevel < _MaxUpgradeLvl && liTotalCoins >= _Upgrade[i].Values[_Upgrade[i].UpGradeLevel]) {
				liAvailable++;
			}
		}
		return liAvailable;
	}
	#endregion
}

/*
 * The coin prices and rewards the screens share: using a locked character (five runs), a watched
 * video, a revive, skipping a mission, a head start, wings, and the six in-app coin packs
 * (InappValues[1..6] coins, InappString[1..6] the prices shown; index 0 is unused).
 */
using UnityEngine;

public class InGameConditions : MonoBehaviour {
	#region Singleton
	static InGameConditions _Instance = null;
	public static InGameConditions Instance {
		get {
			if(_Instance == null) {
				GameObject lSinglton = new GameObject();
				DontDestroyOnLoad(lSinglton);
				lSinglton.name = "InGameConditions";
				_Instance = lSinglton.AddComponent<InGameConditions>();
			}
			return _Instance;
		}
	}
	#endregion

	#region Variables
	public int _CoinsForUsingCharacter = 500;
	public int _CoinsForVideoAd = 20;
	public int _CoinsForRevive = 100;
	public int _CoinsForSkipMission = 300;
	public int _CoinsForHeadStart = 100;
	public int _CoinsForWings = 100;

	public int[] InappValues = { 0, 1000, 2000, 3000, 5000, 10000, 20000 };
	public string[] InappString = { "", "$0.99", "$1.99", "$2.99", "$4.99", "$9.99", "$19.99" };
	#endregion
}

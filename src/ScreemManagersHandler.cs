/*
 * Holds the scene's myScreenManagers in order, so a screen of one manager can load a screen of
 * another by its index.
 */
using UnityEngine;

public class ScreemManagersHandler : MonoBehaviour
{
	#region Singleton
	private static ScreemManagersHandler _Instance = null;
	public static ScreemManagersHandler Instance
	{
		get
		{
			return _Instance;
		}
	}
	#endregion

	public myScreenManager[] _ScreenManagers;

	void Awake()
	{
		_Instance = this;
	}

	public void LoadScreenFromAnotherManager(int pIndex, string pScreenName)
	{
		_ScreenManagers[pIndex].LoadScreen(pScreenName);
	}
}

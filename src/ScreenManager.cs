/*
 * Loads the GUIItemsManager screens (the scene's "ScreenManager_New"). LoadGUIItemManager puts a
 * new copy of the screen prefab of that name under this object, named exactly as asked, so the
 * screen can close itself by its own name; a screen loaded and not closed is not loaded again.
 * CloseGUIItemManager forgets a loaded screen; the screen destroys itself. The prefabs are set by
 * the scene, each named as its screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
	public GameObject[] _Screens;

	private Dictionary<string, GUIItemsManager> mLoadedScreens = new Dictionary<string, GUIItemsManager>();

	#region 函數
	public void LoadGUIItemManager(string pName)
	{
		GUIItemsManager tOpen;
		if(mLoadedScreens.TryGetValue(pName, out tOpen) && tOpen != null)
		{
			return;
		}
		for(int i=0; i<_Screens.Length; i++)
		{
			if(_Screens[i].name == pName)
			{
				// The copy wakes named and placed: a screen's OnEnable reads its own name.
				_Screens[i].SetActive(false);
				GameObject tScreen = (GameObject)Instantiate(_Screens[i]);
				_Screens[i].SetActive(true);
				tScreen.transform.SetParent(transform, false);
				tScreen.name = pName;
				GUIItemsManager tManager = tScreen.GetComponent<GUIItemsManager>();
				tManager._ScreenManager = this;
				mLoadedScreens[pName] = tManager;
				tScreen.SetActive(true);
				return;
			}
		}
		Debug.Log("No screen named " + pName);
	}

	public void CloseGUIItemManager(string pName)
	{
		mLoadedScreens.Remove(pName);
	}
	#endregion
}

/*
 * Switches among UIScreens by GameObject name. LoadScreen closes every other active screen,
 * activates the named one, records it as current and hands it this manager through _ScreenManager.
 * CloseScreen closes the named screen if it is active and clears the current one. The interaction
 * methods forward to the current screen, so they need a screen to be loaded.
 */
using UnityEngine;

public class myScreenManager : MonoBehaviour {
	
	public GameObject[] UIScreens;
	private ItemsManager mScr_EnabledItemsManager;

	public ItemsManager _EnabledItemsManager{
		get{
			return mScr_EnabledItemsManager;
		}
	}

	void Start () {
	}

	public void LoadScreen( string pScreenName ){
		if (UIScreens	==	null || UIScreens.Length	<	1	) {
			return;
		}
		for (int i = 0; i < UIScreens.Length; i++) {
			// A screen that is already active and has the requested name falls to the second
			// branch and is activated and recorded again.
			if( UIScreens[i].activeSelf	&&	UIScreens[i].name	!=	pScreenName	){
				UIScreens[i].GetComponent<ItemsManager>().Close();
			}
			else	if( UIScreens[i].name	==	pScreenName	){
				UIScreens[i].SetActive(true);
				mScr_EnabledItemsManager	=	UIScreens[i].GetComponent<ItemsManager>();
				mScr_EnabledItemsManager._ScreenManager	=	this;
			}
		}
	}

	public void CloseScreen( string pScreenName ){
		if (UIScreens	==	null || UIScreens.Length	<	1	) {
			return;
		}
		for (int i = 0; i < UIScreens.Length; i++) {
			if( UIScreens[i].name	==	pScreenName	){
				if( UIScreens[i].activeSelf	){
					UIScreens[i].GetComponent<ItemsManager>().Close();
					mScr_EnabledItemsManager	=	null;
				}
			}
		}
	}

		public void DisableCurrentItemManagerInteractions(){
		mScr_EnabledItemsManager.DisableUIInteractions();
	}

	public void EnableCurrentItemManagerInteractions(){
		mScr_EnabledItemsManager.EnableUIInteractions();
	}
}

/*
 * Routes to the next screen once, on Start. It reads and deletes the screen name saved in
 * PlayerPrefs, opens that screen (or the main menu when none is saved), and destroys itself.
 */
using UnityEngine;

public class DummyMenuManager : GUIItemsManager {
		
	void Start() {
		SetScreenFromPrefs();
	}
	
	void SetScreenFromPrefs(){
		if (PlayerPrefs.HasKey(CommonData._ScreenToLoad)){
			string lscreenToLoad = PlayerPrefs.GetString(CommonData._ScreenToLoad);
			PlayerPrefs.DeleteKey(CommonData._ScreenToLoad);

			Debug.Log(PlayerPrefs.GetString("PreviousPageLoaded") + string.Empty + lscreenToLoad);
			string lprevpage = PlayerPrefs.GetString("PreviousPageLoaded");
			PlayerPrefs.DeleteKey("PreviousPageLoaded");

			// Both keys are deleted first, so this route runs only once. Coming from game over,
			// the main menu is loaded before the requested screen.
			if(lprevpage == "GameOverUIItemsManager") {
				_ScreenManager.LoadGUIItemManager("MainMenuUIItemsManager");
			}
			
			_ScreenManager.CloseGUIItemManager(gameObject.name );
			_ScreenManager.LoadGUIItemManager( lscreenToLoad );
			
			Close();
		}else{
			_ScreenManager.CloseGUIItemManager(gameObject.name );
			_ScreenManager.LoadGUIItemManager( "MainMenuUIItemsManager" );
			
			Close ();
		}
	}

	void Close() {
		Destroy( this.gameObject );
	}
}

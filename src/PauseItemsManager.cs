/*
 * Controls the pause screen. Resume, the back button and Escape all call
 * GamePlayItemsManager.Instance.Resume and then close this screen by its GameObject name. Menu and
 * Replay load a scene instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseItemsManager : ItemsManager {

	public override void OnEnable(){
		base.OnEnable ();
	}
	
	public override void Close(){
		base.Close ();
	}
	
	public override void OnDisable(){
		base.OnDisable ();
	}
	
	public override void EnableUIInteractions(){
		base.EnableUIInteractions ();
	}
	
	public override void DisableUIInteractions(){
		base.DisableUIInteractions ();
	}
	
	public override void OnBackButtonPressed(){
		base.OnBackButtonPressed ();

		GamePlayItemsManager.Instance.Resume ();
		_ScreenManager.CloseScreen ( gameObject.name );
	}
	
	public override void OnSelectedEvent( GameObject pObject ){
		if (State	==	eUI_ITEMS_MANAGER_STATE.Settled) {
			base.OnSelectedEvent (	pObject		);

			if (	pObject.name	==	"MenuBtn"	) {
				// Pause left timeScale at 0, so it is restored before the scene loads.
				Time.timeScale	=	1.0f;
				Debug.Log ("Menu Btn Clicked");
				Application.LoadLevel("MainMenu");
			}else if( pObject.name	==	"ResumeBtn"	){
				GamePlayItemsManager.Instance.Resume ();
				_ScreenManager.CloseScreen ( gameObject.name );
			}else if( pObject.name	==	"ReplayBtn"	){
				Time.timeScale	=	1.0f;
				Application.LoadLevel("GameScene");
			}
		}
	}

	void Update(){
		// Checking ePause keeps this from acting unless the game is paused.
		if (Input.GetKeyDown (KeyCode.Escape) && GamePlayItemsManager.Instance._SubScreen	== SubScreen.ePause ) {
			GamePlayItemsManager.Instance.Resume ();
			_ScreenManager.CloseScreen ( gameObject.name );
		}
	}
	
	public override void OnEntryAnimationCompleted(){
		base.OnEntryAnimationCompleted ();
	}
	
	public override void OnExitAnimationCompleted(){
		base.OnExitAnimationCompleted ();
	}
}

/*
 * Trigger zones that drive the tutorial: entering one as the player makes it the single active
 * trigger and shows the prompt for its type, or, for TutorialEnd, closes the tutorial screen and
 * resumes play. Pickups call OnTutorialComplete on the active trigger, which restores normal time
 * scale when the type matches and clears the active slot. Leaving the zone hides the prompt, and
 * disabling the zone also clears the slot if it holds this trigger.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {
	
	public static TutorialTrigger	_ActiveTutorialTrigger;
	
	public enum eTutorialType {
		None	= 0,
		SwipeUp,
		SwipeDown,
		SwipeLeft,
		SwipeRight,
		FireFly,
		PowerUp,
		TutorialEnd,
	}
	
	public eTutorialType	_TutorialType;
	
	
	
	
	
	void OnTriggerEnter ( Collider other ) {
		if(other.CompareTag("Player")) {
			// Entering a new zone replaces any earlier active trigger.
			_ActiveTutorialTrigger	= this;
			ActivateTutorial();
		}
	}
	
	
	void OnTriggerExit ( Collider other ) {
		if(other.CompareTag("Player") == true) {
			// This check keeps an exit from an older zone from hiding the prompt of a newer one.
			if(_ActiveTutorialTrigger == this) {
				GamePlayVariables._GamePlayItemsManager._TutorialManager.SelectTutorial(TutorialImages.None);
				_ActiveTutorialTrigger	= null;
			}
		}
	}
	
	
	void OnDisable () {
		
		if(_ActiveTutorialTrigger == this) {
			_ActiveTutorialTrigger	= null;
		}
	}
	
	
	
	

	private void ActivateTutorial () 
	{
		switch(_TutorialType) {
		case eTutorialType.SwipeRight:
			if(GamePlayVariables._GamePlayItemsManager != null) {
				GamePlayVariables._GamePlayItemsManager._TutorialManager.SelectTutorial(TutorialImages.eSwipeRight);
			}
			
			break;
		case eTutorialType.SwipeLeft:
			
			if(GamePlayVariables._GamePlayItemsManager != null) {
				GamePlayVariables._GamePlayItemsManager._TutorialManager.SelectTutorial(TutorialImages.eSwipeLeft);
			}
			break;
		case eTutorialType.SwipeUp:
			if(GamePlayVariables._GamePlayItemsManager != null) {
				GamePlayVariables._GamePlayItemsManager._TutorialManager.SelectTutorial(TutorialImages.eSwipeUp);
			}
			break;
		case eTutorialType.SwipeDown:
			if(GamePlayVariables._GamePlayItemsManager != null) {
				GamePlayVariables._GamePlayItemsManager._TutorialManager.SelectTutorial(TutorialImages.eSwipeDown);
			}
			break;
		case eTutorialType.FireFly:
			if(GamePlayVariables._GamePlayItemsManager != null) {
				GamePlayVariables._GamePlayItemsManager._TutorialManager.SelectTutorial(TutorialImages.eCollectFlies);
			}
			break;
		case eTutorialType.PowerUp:
			if(GamePlayVariables._GamePlayItemsManager != null) {
				GamePlayVariables._GamePlayItemsManager._TutorialManager.SelectTutorial(TutorialImages.ePowerUp);
			}
			break;
		case eTutorialType.TutorialEnd:
			if(GamePlayVariables._GamePlayItemsManager != null) {
				GamePlayVariables._GamePlayItemsManager._TutorialManager.CloseTutorialScreen();
				GamePlayVariables._GamePlayItemsManager.EnablePauseButton(true);
				GameHandler.Instance.SetState(eGameState.Resume);
				// Stores 0 under CommonData._Tutorial once the end zone is reached.
				PlayerPrefs.SetInt(CommonData._Tutorial, 0);
			}
			break;
		}
	}
	
	
	public void OnTutorialComplete ( eTutorialType pType ) {
		if(_TutorialType == pType) {
			// A mismatched type leaves the time scale and the active slot untouched.
			Time.timeScale	= 1.0f;
			if(_ActiveTutorialTrigger == this) {
				_ActiveTutorialTrigger	= null;
			}
		}
	}
}

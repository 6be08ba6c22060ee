/*
 * Tutorial overlay during gameplay: while enabled, the gameplay manager's _SubScreen reads
 * eTutorial, and it resets to eNone on disable. SelectTutorial shows one hint image by enum, and
 * CloseTutorialScreen unregisters and destroys the overlay.
 */
using UnityEngine;


public class TutorialMenuManager : GUIItemsManager
{
	public GameObject[] _TutorialImagesArr;
	public void OnEnable() 
	{
		GamePlayVariables._GamePlayItemsManager._SubScreen = SubScreen.eTutorial;
	}
	
	public void Close() 
	{
		Destroy (gameObject);
	}
	
	public void OnDisable() 
	{
		GamePlayVariables._GamePlayItemsManager._SubScreen = SubScreen.eNone;
	}
	
	public void EnableUIInteractions() 
	{
	}
	
	public void DisableUIInteractions() 
	{
	}
	
	/// <summary>
	/// Back does nothing, so only CloseTutorialScreen dismisses the overlay.
	/// </summary>
	public override void OnBackButtonPressed()
	{

	}
	
	public override void OnSelectedEvent (GUIItem pObject)
	{
		if (IsAnimating)
			return;
		CSoundManager.Instance.SFXPlayer.Play ("Button_Click"); 
		base.OnSelectedEvent(pObject);
	}
	
	public void OnEntryAnimationCompleted() 
	{
	}
	
	public void OnExitAnimationCompleted() 
	{
	}
	
	
	/// <summary>
	/// The order in _TutorialImagesArr must follow this mapping, eSwipeUp at 0 through
	/// eCollectFlies at 5; other enum values leave the images unchanged.
	/// </summary>
	public void SelectTutorial(TutorialImages pmTutorialImagesEnum)
	{
		switch (pmTutorialImagesEnum) 
		{
		case TutorialImages.eSwipeUp:
			EnableTutorial(0);
			break;
		case TutorialImages.eSwipeDown:
			EnableTutorial(1);
			break;
		case TutorialImages.eSwipeRight:
			EnableTutorial(2);
			break;
		case TutorialImages.eSwipeLeft:
			EnableTutorial(3);
			break;
		case TutorialImages.ePowerUp:
			EnableTutorial(4);
			break;
		case TutorialImages.eCollectFlies:
			EnableTutorial(5);
			break;
		}
	}
	
	/// <summary>
	/// Activates only index i and hides every other image; an i outside the array hides them all.
	/// </summary>
	void EnableTutorial(int i)
	{
		for (int j = 0; j < _TutorialImagesArr.Length; j++) 
		{
			if(j==i)
			{
				_TutorialImagesArr[j].gameObject.SetActive(true);
			}
			else
			{
				_TutorialImagesArr[j].gameObject.SetActive(false);
			}
		}
		
	}
	
	public void CloseTutorialScreen()
	{
		_ScreenManager.CloseGUIItemManager(name);
		Close ();
	}
	
}

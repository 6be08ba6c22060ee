/*
 * Runs the tutorial overlay. While it is enabled, GamePlayItemsManager's sub-screen is marked as
 * tutorial, and disabling the overlay resets it to eNone. SelectTutorial maps each tutorial enum
 * value to an index in _TutorialImagesArr and shows only that image. CloseTutorialScreen asks the
 * screen manager to close this screen by name.
 */
using UnityEngine;
public class TutorialUIItemsManager : ItemsManager
{
    #region Public Variables

	public GameObject[] _TutorialImagesArr;

    #endregion Public Variables

    #region Screen States

	public override void OnEnable()
    {
        base.OnEnable();
        GamePlayItemsManager.Instance._SubScreen = SubScreen.eTutorial;
    }

    public override void Close()
    {
        base.Close();
    }
    public override void OnDisable()
    {
        base.OnDisable();
        GamePlayItemsManager.Instance._SubScreen = SubScreen.eNone;
    }
    public override void EnableUIInteractions()
    {
        base.EnableUIInteractions();
    }
    public override void DisableUIInteractions()
    {
        base.DisableUIInteractions();
    }
    public override void OnBackButtonPressed()
    {
        base.OnBackButtonPressed();
    }

    #endregion Screen States

    #region Input Related

    public override void OnSelectedEvent(GameObject pObject)
    {
        // if input has already been served for the day
        // ignore any future inputs untill screen is active
        if (State != eUI_ITEMS_MANAGER_STATE.Settled)
            return;

        base.OnSelectedEvent(pObject);
        switch(pObject.name)
        {
            
        }
	}

    #endregion Input Related

    #region Animations Related

    public override void OnEntryAnimationCompleted()
    {
        base.OnEntryAnimationCompleted();
    }

    public override void OnExitAnimationCompleted()
    {
        base.OnExitAnimationCompleted();
    }

    #endregion Animations Related

	public void SelectTutorial(TutorialImages pmTutorialImagesEnum)
	{
		// The array order must match: 0 swipe up, 1 down, 2 right, 3 left, 4 power-up, 5 flies. An
		// index beyond the array's length shows nothing.
		switch (pmTutorialImagesEnum)
		{
		case TutorialImages.eSwipeUp:
			{
				EnableTutorial(0);
				break;
			}
		case TutorialImages.eSwipeDown:
			{
				EnableTutorial(1);
				break;
			}
		case TutorialImages.eSwipeRight:
			{
				EnableTutorial(2);
				break;
			}
		case TutorialImages.eSwipeLeft:
			{
				EnableTutorial(3);
				break;
			}
		case TutorialImages.ePowerUp:
			{
				EnableTutorial(4);
				break;
			}
		case TutorialImages.eCollectFlies:
			{
				EnableTutorial(5);
				break;
			}
		case TutorialImages.None:
			{
				// -1 matches no index, so every image is hidden.
				EnableTutorial(-1);
				break;
			}
		}
	}
    
	private void EnableTutorial(int i)
	{
		// Every element is set each call, so the previously shown image is always switched off.
		for (int ix = 0; ix < _TutorialImagesArr.Length; ix++)
		{
			if (ix == i)
			{
				_TutorialImagesArr[ix].gameObject.SetActive(true);
			}
			else
			{
				_TutorialImagesArr[ix].gameObject.SetActive(false);
			}
		}
	}

	public void CloseTutorialScreen()
	{	
		_ScreenManager.CloseScreen(transform.name);
	}
}

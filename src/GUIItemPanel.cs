/*
 * A container element that passes enabling, state loading and animation down to the GUIItem
 * components on its direct children, and recolours its own Image. Awake caches the children once.
 * LoadAnimationStateType rebuilds that cache before it recurses, while SetEnable and
 * AnimateToState use whatever cache already exists.
 */
using UnityEngine;
using UnityEngine.UI;
using TorlaDex;

public class GUIItemPanel : GUIItem
{
	/// <summary>
	/// Holds direct children only, since GetChild does not look deeper. It is filled in Awake and
	/// refilled by LoadAnimationStateType.
	/// </summary>
	[HideInInspector]
	public Transform[] _ChildObjects;

	private Image mImage;
	
    #region 原生函數
	// Use this for initialization
	void Awake () {

		meGUIItemType = eGUI_ITEM_TYPE.Panel;

		mImage = GetComponent<Image>();

		_ChildObjects = new Transform[transform.childCount];
		for(int i=0; i<_ChildObjects.Length; i++)
		{
			_ChildObjects[i] = transform.GetChild(i);
		}
	}

	#endregion
    
    #region 函數
	public override void SetEnable(bool pEnable)
	{
		// The panel's own Image is left as it is; only child GUIItems change, each through its own
		// SetEnable.
		for(int i=0; i<_ChildObjects.Length; i++)
		{
			GUIItem tGUIItem = _ChildObjects[i].GetComponent<GUIItem>();
			if(tGUIItem != null)
			{
				tGUIItem.SetEnable(pEnable);
			}
		}
	}

	public override void LoadAnimationStateType(eAnimatedStateType pType)
	{
		Debug.Log("Load type " + pType);
		GUIAnimator tGUIAnimator = GetComponent<GUIAnimator>();
		if(tGUIAnimator != null)
		{
			tGUIAnimator.LoadAnimationStateWithType(pType);
		}
		
		// Rebuilt here so that children added or removed since Awake are reached by the recursion
		// below.
		_ChildObjects = new Transform[transform.childCount];
		for(int i=0; i<_ChildObjects.Length; i++)
		{
			_ChildObjects[i] = transform.GetChild(i);
		}
		
		for(int i=0; i<_ChildObjects.Length; i++)
		{
			GUIItem tGUIItem = _ChildObjects[i].GetComponent<GUIItem>();
			if(tGUIItem != null)
			{
				tGUIItem.LoadAnimationStateType(pType);
			}
		}
	}

	public override void SetGUIItemManager(GUIItemsManager pManager)
	{
		_GuiItemsManager = pManager;
	}

	public override int AnimateToState(eAnimatedStateType pType, System.Action pAction, bool pbImmediate)
	{
		// Counts the animations that started: one for this object's animator if it found the
		// state, plus each child's count. A panel and two animating children give 3. Every
		// animator gets the same pAction.
		int tiStartedCount = 0;
		GUIAnimator tGUIAnimator = GetComponent<GUIAnimator>();
		if(tGUIAnimator != null)
		{
			if(tGUIAnimator.AnimateToState(pType, pAction, pbImmediate))
			{
				tiStartedCount++;
			}
		}

		for(int i=0; i<_ChildObjects.Length; i++)
		{
			GUIItem tGUIItem = _ChildObjects[i].GetComponent<GUIItem>();
			if(tGUIItem != null)
			{
				tiStartedCount = tiStartedCount+tGUIItem.AnimateToState(pType, pAction, pbImmediate);
			}
		}

		return tiStartedCount;
	}

	public override void SetColor(Color pValue)
    {
        if(mImage == null)
        {
            mImage = GetComponent<Image>();
        }
        mImage.color = pValue;
    }

	public override Color GetColor()
    {
        if(mImage == null)
        {
            mImage = GetComponent<Image>();
        }
        return mImage.color;
    }
    #endregion
}

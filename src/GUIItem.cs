/*
 * The base element of a GUIItemsManager screen. A plain item on a Button reports its click to its
 * manager's OnSelectedEvent, and enabling it sets the Button's interactable. State loading and
 * animation go through the GUIAnimator on the same object; the colour is its Image's.
 * GUIItemPanel and GUIItemToggle build on it.
 */
using UnityEngine;
using UnityEngine.UI;
using TorlaDex;

public class GUIItem : MonoBehaviour
{
	/// <summary>
	/// The manager the item reports to. BeginEntry hands it over; an item whose manager never
	/// began takes the nearest one above it on Start.
	/// </summary>
	[HideInInspector]
	public GUIItemsManager _GuiItemsManager;

	protected eGUI_ITEM_TYPE meGUIItemType;

	private Image mImage;

	#region 原生函數
	void Awake()
	{
		meGUIItemType = eGUI_ITEM_TYPE.Item;

		Button tButton = GetComponent<Button>();
		if(tButton != null)
		{
			tButton.onClick.AddListener(OnClicked);
		}
	}

	void Start()
	{
		if(_GuiItemsManager == null)
		{
			Transform tParent = transform.parent;
			while(tParent != null && _GuiItemsManager == null)
			{
				_GuiItemsManager = tParent.GetComponent<GUIItemsManager>();
				tParent = tParent.parent;
			}
		}
	}
	#endregion

	#region 函數
	void OnClicked()
	{
		if(_GuiItemsManager != null)
		{
			_GuiItemsManager.OnSelectedEvent(this);
		}
	}

	public virtual void SetEnable(bool pEnable)
	{
		Button tButton = GetComponent<Button>();
		if(tButton != null)
		{
			tButton.interactable = pEnable;
		}
	}

	public virtual void LoadAnimationStateType(eAnimatedStateType pType)
	{
		GUIAnimator tGUIAnimator = GetComponent<GUIAnimator>();
		if(tGUIAnimator != null)
		{
			tGUIAnimator.LoadAnimationStateWithType(pType);
		}
	}

	public virtual void SetGUIItemManager(GUIItemsManager pManager)
	{
		_GuiItemsManager = pManager;
	}

	/// <summary>
	/// Returns the number of animations started: 1 when this item's GUIAnimator has the state,
	/// else 0. pAction runs when it ends.
	/// </summary>
	public virtual int AnimateToState(eAnimatedStateType pType, System.Action pAction, bool pbImmediate)
	{
		GUIAnimator tGUIAnimator = GetComponent<GUIAnimator>();
		if(tGUIAnimator != null && tGUIAnimator.AnimateToState(pType, pAction, pbImmediate))
		{
			return 1;
		}
		return 0;
	}

	public virtual void SetColor(Color pValue)
	{
		if(mImage == null)
		{
			mImage = GetComponent<Image>();
		}
		mImage.color = pValue;
	}

	public virtual Color GetColor()
	{
		if(mImage == null)
		{
			mImage = GetComponent<Image>();
		}
		return mImage.color;
	}
	#endregion
}

/*
 * A toggle element that records its selected state, reports each change to the manager set on it,
 * and recolours its Image.
 */
using UnityEngine;
using UnityEngine.UI;
using TorlaDex;

public class GUIItemToggle : GUIItem {

	private Image mImage;
	private Toggle mToggle;
	
    #region 函數

	[HideInInspector]
	public bool _Selected;

	// Use this for initialization
	void Awake () {

		meGUIItemType = eGUI_ITEM_TYPE.Toggle;

		mToggle = GetComponent<Toggle>();
		if(mToggle != null)
		{
			mToggle.onValueChanged.AddListener(OnValueChanged);
		}

		mImage = GetComponent<Image>();
	}

	public void OnValueChanged(bool pChanged)
	{
		// _Selected is written before the manager is told, so it already holds the new value when
		// OnSelectedEvent runs.
		_Selected = pChanged;
		_GuiItemsManager.OnSelectedEvent(this);
	}

	public override void SetEnable(bool pEnable)
	{
		// Only interactability changes; the toggle stays visible and keeps its current value.
		mToggle.interactable = pEnable;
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

/*
 * A paged carousel: _Content holds one child per page, laid side by side _PageWidth apart. A swipe
 * of more than _SwipeDistance pixels moves one page (left to the next, right to the previous);
 * GoTotargetPage, NextScreenCommand and PrevScreenCommand move to a page, clamped to the pages
 * there are, and the content then settles on it. The main menu's carousel (_SaveCharacterSelected)
 * keeps its page in PlayerPrefs "CharacterSelected": it starts on the saved page, and records the
 * page a release would settle on while the mouse is held and the chosen page at once, so the
 * menus read it on the frame the mouse is released.
 */
using UnityEngine;

public class ScrollSnap : MonoBehaviour
{
	public RectTransform _Content;
	public float _PageWidth = 750.0f;
	public float _SettleSpeed = 10.0f;
	public float _SwipeDistance = 25.0f;
	public bool _SaveCharacterSelected;

	private eScrollState meScrollState = eScrollState.Settled;
	private int miCurrentPage;
	private bool mbIsPressed;
	private Vector3 mvTouchBegan;

	#region 原生函數
	void Start()
	{
		if(_SaveCharacterSelected)
		{
			miCurrentPage = ClampPage(PlayerPrefs.GetInt("CharacterSelected"));
		}
		Vector3 tPosition = _Content.anchoredPosition3D;
		tPosition.x = -miCurrentPage*_PageWidth;
		_Content.anchoredPosition3D = tPosition;
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			mbIsPressed = true;
			mvTouchBegan = Input.mousePosition;
			meScrollState = eScrollState.Active;
		}
		if(mbIsPressed)
		{
			int tPage = miCurrentPage;
			float tfSwipe = Input.mousePosition.x - mvTouchBegan.x;
			if(tfSwipe < -_SwipeDistance)
			{
				tPage++;
			}
			else if(tfSwipe > _SwipeDistance)
			{
				tPage--;
			}

			if(Input.GetMouseButtonUp(0))
			{
				mbIsPressed = false;
				GoTotargetPage(tPage);
			}
			else
			{
				RecordPage(ClampPage(tPage));
			}
		}

		if(meScrollState == eScrollState.Animating)
		{
			SettleScroll();
		}
	}
	#endregion

	#region 函數
	public void GoTotargetPage(int pPage)
	{
		miCurrentPage = ClampPage(pPage);
		RecordPage(miCurrentPage);
		meScrollState = eScrollState.Animating;
	}

	public void NextScreenCommand()
	{
		GoTotargetPage(miCurrentPage+1);
	}

	public void PrevScreenCommand()
	{
		GoTotargetPage(miCurrentPage-1);
	}

	int ClampPage(int pPage)
	{
		return Mathf.Clamp(pPage, 0, Mathf.Max(_Content.childCount-1, 0));
	}

	void RecordPage(int pPage)
	{
		if(_SaveCharacterSelected)
		{
			PlayerPrefs.SetInt("CharacterSelected", pPage);
		}
	}

	void SettleScroll()
	{
		Vector3 tPosition = _Content.anchoredPosition3D;
		float tfTarget = -miCurrentPage*_PageWidth;
		tPosition.x = Mathf.Lerp(tPosition.x, tfTarget, Time.deltaTime*_SettleSpeed);
		if(Mathf.Abs(tPosition.x - tfTarget) <= 0.1f)
		{
			tPosition.x = tfTarget;
			meScrollState = eScrollState.Settled;
		}
		_Content.anchoredPosition3D = tPosition;
	}
	#endregion
}

/*
 * Turns horizontal swipes into a four-page pager. A press inside the band between 15% and 50% of
 * screen height records the start position. A release in the same band with more than 25 pixels of
 * horizontal movement steps the target page by one, clamped to 0 to _NumberOfPages-1. The content
 * then eases toward a fixed x for that page until it is within 0.1 of it.
 */
using UnityEngine;

public class PanelScrolling : MonoBehaviour {
	public RectTransform ContentRect;
	private eScrollState meScrollState = eScrollState.Settled	;
	public Vector3 _PageOffset = new Vector3 (0f,0f,0f);
	public float _SettleSpeed = 10.0f;
	public float _PageSize = 750.0f;
	public int _NumberOfPages = 4;
	private Vector3 mScrollRectPos, mScrollTargetPos,Initialpos,FinalPos;
	Vector3 tTouchBegan = new Vector3 (0f,0f,0f);
	int miCurrentItemInView;
	bool mbIsPressed;
	int miCurrentPage;
	
	int miTargetPage;
	void Start()
	{
		mScrollRectPos = ContentRect.transform.localPosition;
		mScrollTargetPos = mScrollRectPos;
		MoveToTargetPage(miTargetPage);
		meScrollState = eScrollState.Animating;
	}
	void Update()
	{
	
		if(Input.GetMouseButtonDown(0))
		{
			mbIsPressed = true;
			// Switching to Active stops SettleScroll while the pointer is held, even if the press
			// is outside the band.
			meScrollState = eScrollState.Active;
			if(Input.mousePosition.y >Screen.height*0.15f)
			{

				if(Input.mousePosition.y <Screen.height*0.5f)
				{
					// A press outside the band leaves tTouchBegan at its previous value, and a
					// later release still measures from that value.
					tTouchBegan = Input.mousePosition;
				}
			}			
			
		}
		if(Input.GetMouseButtonUp(0))
		{
			meScrollState = eScrollState.Animating;
			Vector3 lTouchEnded = Input.mousePosition;
			if(Input.mousePosition.y >Screen.height*0.15f)
			{
				if(Input.mousePosition.y <Screen.height*0.5f)
				{
					Vector3 lDiff = lTouchEnded - tTouchBegan;
					// A negative difference means a leftward swipe, which moves to the next page.
					// For example, a press at x=600 and a release at x=500 gives -100, so the page
					// number goes up by one.
					if(lDiff.x <-25)
					{
						miTargetPage++;
						if(miTargetPage >= _NumberOfPages-1)
						{
							miTargetPage = _NumberOfPages-1;
						}
					}else if(lDiff.x > 25)
					{
						miTargetPage--;
						if(miTargetPage <= 0)
						{
							miTargetPage = 0;
						}
					}
					
					mScrollRectPos = ContentRect.transform.localPosition;
					mScrollTargetPos = mScrollRectPos;
					mbIsPressed = false;
					meScrollState = eScrollState.Animating;
					MoveToTargetPage(miTargetPage);
				}
			}	
		}
		
		if(meScrollState == eScrollState.Animating)
		{
			SettleScroll();
		}
	}
	
	void MoveToTargetPage(int tPage)
	{
		miCurrentItemInView = tPage;
		switch(tPage)
		{
		case 0:
			// Page positions are fixed numbers, not derived from _PageSize. A page outside 0 to 3
			// leaves the target unchanged.
			mScrollTargetPos.x = 1400f;
			break;
		case 1:
			mScrollTargetPos.x = 400f;
			break;
		case 2:
			mScrollTargetPos.x = -400f;
			break;
		case 3:
			mScrollTargetPos.x = -1400f;
			break;
		}		
		meScrollState = eScrollState.Animating;
	}
	
	void SettleScroll()
	{	
		// Each frame covers the fraction deltaTime*_SettleSpeed of the remaining gap. At 60 fps
		// with a speed of 10, that is about a sixth of the gap per frame.
		ContentRect.transform.localPosition = Vector3.Lerp(ContentRect.transform.localPosition,mScrollTargetPos,Time.deltaTime*_SettleSpeed);
		
		if(Mathf.Abs(ContentRect.transform.localPosition.x - mScrollTargetPos.x) <= 0.1f)
		{	
			meScrollState = eScrollState.Settled;
		}
	}
}

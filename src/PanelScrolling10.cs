/*
 * Moves content to a randomly chosen page with no input of its own. A caller invokes
 * CanScroll(true), which picks a random page. While the flag is set, each frame retargets that
 * page's x from _positionArr and eases toward it. Within 0.1 of the target, scrolling settles and
 * the flag clears until the next call.
 */
using UnityEngine;

public class PanelScrolling10 : MonoBehaviour {
	public RectTransform ContentRect;
	private eScrollState meScrollState = eScrollState.Settled;
	public Vector3 _PageOffset = new Vector3 (0f,0f,0f);
	public float _SettleSpeed = 10.0f;
	public float _PageSize = 750.0f;
	public int _NumberOfPages = 4;
	public float[] _positionArr;
	private Vector3 mScrollRectPos, mScrollTargetPos,Initialpos,FinalPos;
	Vector3 tTouchBegan = new Vector3 (0f,0f,0f);
	int miCurrentItemInView;
	bool mbIsPressed;
	int miCurrentPage;

	[SerializeField]
	private int miTargetPage;
	bool mbCanScroll;
	void Start()
	{
		mScrollRectPos = ContentRect.transform.localPosition;
		MoveToTargetPage (miTargetPage);
		meScrollState = eScrollState.Animating;
	}
	void Update()
	{
		// The target is reset to the current position each frame before its x is replaced, so y
		// and z never move.
		if (mbCanScroll) {
			mScrollRectPos = ContentRect.transform.localPosition;
			mScrollTargetPos = mScrollRectPos;
			mbIsPressed = false;
			meScrollState = eScrollState.Animating;
			MoveToTargetPage (miTargetPage);
		}		


		if (meScrollState == eScrollState.Animating) {
			SettleScroll ();
		}

	}

	public void CanScroll(bool pBool)
	{
		mbCanScroll = pBool;
		// The upper bound of the integer Random.Range is exclusive, so the page is 0 to 8. A new
		// page is drawn even when pBool is false.
		miTargetPage = UnityEngine.Random.Range (0, 9);
	}
	void MoveToTargetPage(int tPage)
	{
		miCurrentItemInView = tPage;

		// Each case from 0 to 10 reads _positionArr[tPage], so the array needs at least tPage+1
		// entries.
		switch(tPage)
		{
		case 0:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 1:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 2:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 3:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 4:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 5:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 6:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 7:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 8:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 9:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		case 10:
			mScrollTargetPos.x = _positionArr[tPage];
			break;
		default:
			mScrollRectPos.x = _positionArr[tPage];
			break;
		}		

		meScrollState = eScrollState.Animating;
	}
	void SettleScroll()
	{
		ContentRect.transform.localPosition = Vector3.Lerp(ContentRect.transform.localPosition,mScrollTargetPos,Time.deltaTime*_SettleSpeed);

		if(Mathf.Abs(ContentRect.transform.localPosition.x - mScrollTargetPos.x) <= 0.1f)
		{	
			meScrollState = eScrollState.Settled;
			// Clearing the flag stops the per-frame retargeting, so the content stays still until
			// CanScroll(true) is called again.
			mbCanScroll = false;
		}
	}
}

/*
 * Spins a reel drawn as a texture strip by moving this renderer's material texture offset along x.
 * When idle, the offset follows _EaseCurveNormal over elapsed time. BeginSpinWithCallBack picks a
 * random item and computes a target offset and a duration. Update then maps elapsed time through
 * _EaseCurve to reach that target, writes the exact final offset, and invokes the callback once.
 */
using UnityEngine;

public class UVSpin : MonoBehaviour {

    public int _NumberOfItems;
    public AnimationCurve _EaseCurve = AnimationCurve.Linear(0, 0, 1, 1);
    private AnimationCurve _EaseCurveNormal = AnimationCurve.Linear(0, 0, 50, 2);

    public Vector2 _RangeNumberOfSpins = new Vector2(5, 6);
    public int _ItemOffSet = -3;
    public float _DurationPerItem = 0.01f;

    private Vector2 uvPaging = new Vector2(1, 1);
    private Vector2 mStartUv = new Vector2(0, 0);
    private Vector2 mDestUv = new Vector2(1, 0);
    private Vector2 mDiffUv = new Vector2(1, 0);
    private Vector2 mCurUv = new Vector2(1, 0);

    private System.Action mAction;
    private Material mMaterial;
    private float mfDuration = 1;
    private bool mAnimate = false;
    private bool mAnimateNormal = true;
    private int mSelectedItem = 0;
    private float mfCount;
    private float mfNormalTime;
    void Awake()
    {
        // Renderer.material returns an instance for this renderer, so offset changes affect only
        // this object.
        mMaterial = GetComponent<Renderer>().material;
    }

    public int GetSelectedItem()
    {
        return mSelectedItem;
    }
	public void BeginSpinWithCallBack(System.Action pAction)
	{
        mAction = pAction;
        uvPaging.x = 1.0f/_NumberOfItems;
        mStartUv = new Vector2(0, 0);
        mSelectedItem = Random.Range(0, _NumberOfItems);
        // For example, with 8 items, selected item 3 and a spin range of (5,6), Random.Range(5,7)
        // returns 5 or 6. With 5 full turns the total is 3+40=43 steps.
        int lTotalItems = mSelectedItem + (Random.Range((int)_RangeNumberOfSpins.x, (int)_RangeNumberOfSpins.y + 1) * _NumberOfItems);
        // Continuing the example with an offset of -3 and 0.01 s per item: the duration is
        // 40*0.01=0.4 s and the destination offset is 40*(1/8)=5.0.
        mfDuration = (lTotalItems + _ItemOffSet) * _DurationPerItem; 
        mDestUv.x = (lTotalItems + _ItemOffSet) * uvPaging.x;
        mDiffUv = mDestUv - mStartUv;
        mAnimate = true;
        mAnimateNormal = false;
	}

    void Update()
    {
        if (mAnimate)
        {
            mfCount += Time.deltaTime;

            // The counter is clamped so SetProgress(1) lands exactly on the destination. It is
            // then zeroed so the next spin starts from 0.
            if (mfCount > mfDuration)
            {
                mfCount = mfDuration;
                mAnimate = false;
                SetProgress(mfCount/mfDuration);
                mfCount = 0;
                if (mAction != null)
                {
                    mAction();
                }
            }
            else
            {
                SetProgress(mfCount / mfDuration);
            }
        }
        else if (mAnimateNormal)
        {
            mfNormalTime += Time.deltaTime;
            // The default curve rises linearly from 0 to 2 over 50 seconds and holds at 2
            // afterward.
            float lfEaseCurve = _EaseCurveNormal.Evaluate(mfNormalTime);
            mCurUv.x = lfEaseCurve;
            mMaterial.mainTextureOffset = mCurUv;
        }

    }
    void SetProgress(float tProgress)
    {
        float lfEaseCurve = _EaseCurve.Evaluate(tProgress);
        mCurUv.x = mStartUv.x + (mDiffUv.x * lfEaseCurve);
        mMaterial.mainTextureOffset = mCurUv;
    }
    public void BeginNormalAnimation()
    {
        // This restarts the idle motion at time 0. A running spin still takes precedence, because
        // the idle branch is an else-if.
        mfNormalTime = 0;
        mAnimateNormal = true;
    }
}

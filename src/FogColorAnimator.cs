/*
 * Blends the fog colour, the fog start and end distances and the camera background from their
 * current values to a target over a given time, then invokes a callback. A new request replaces a
 * running blend and takes over from the point it had reached.
 */
using UnityEngine;

public class FogColorAnimator : MonoBehaviour {
	bool			mbAnimating = false;
	Camera			mCamera;
	float			mTime = 1;
	float			mCount;
	float			mProgress;
	float			mInitialFogStart = 10;
	float			mCurFogStart = 10;
	float			mInitialFogEnd = 90;
	float			mCurFogEnd = 90;
	float			mFogStartDiff = 0;
	float			mFogEndDiff = 0;
	
	Vector3 		mStartColor = new Vector3(0,0,0);
	Vector3 		mColorDiff = new Vector3(0,0,0);
	Vector3 		mCurColor = new Vector3(0,0,0);
	Color 			mColor = new Color(1,1,1);

	System.Action 	mCallBack;

	void Awake()
	{
		mCamera = GetComponent<Camera>();
		Color 	tColor = mCamera.backgroundColor;
		mStartColor.Set(tColor.r, tColor.g, tColor.b);
		// The camera's colour becomes the start colour, and the fog distances are set to the
		// initial 10 and 90.
		SetColor(tColor, mCurFogStart, mCurFogEnd);
	}

	public void ChangeToColor(Color pTargetColor, float pStartFog, float pEndFog, float pTime, System.Action pCallBack)
	{
		if(mbAnimating) {
			// Mid-blend, the partly reached colour becomes the new start, so the colour does not
			// jump.
			mStartColor = mCurColor;
		}
		mColorDiff.Set(pTargetColor.r - mStartColor.x, pTargetColor.g - mStartColor.y, pTargetColor.b - mStartColor.z);
		mCurColor.Set(mStartColor.x, mStartColor.y, mStartColor.z);
		mbAnimating = true;
		mInitialFogStart = RenderSettings.fogStartDistance;
		mInitialFogEnd = RenderSettings.fogEndDistance;
		mFogStartDiff = pStartFog - mInitialFogStart;
		mFogEndDiff = pEndFog - mInitialFogEnd;
		mTime = pTime;
		mCount = 0;
		mCallBack = pCallBack;
	}
	
	// Update is called once per frame
	void Update () {
		if(mbAnimating) {
			mCount += Time.deltaTime;
			// For pTime 2 and a 0.5 s frame, progress is 0.25. A pTime of zero gives infinity on
			// the first frame, so the blend finishes at once.
			mProgress = mCount / mTime;
			if(mProgress >= 1) {
				mCount = 0;
				mProgress = 1;
				SetProgress(1);
				// The blend is marked finished and its start colour updated before the callback,
				// so a callback that calls ChangeToColor starts cleanly from the end colour.
				mbAnimating = false;
				mStartColor = mCurColor;
				mCallBack();
			}
			else {
				SetProgress(mProgress);
			}
		}
	}
	
	void SetProgress(float tProgress)
	{
		mCurColor = mStartColor + (mColorDiff * tProgress);
		mCurFogStart = mInitialFogStart + (mFogStartDiff * tProgress);
		mCurFogEnd = mInitialFogEnd + (mFogEndDiff * tProgress);
		SetColor(mCurColor, mCurFogStart, mCurFogEnd);
	}
	
	void SetColor(Vector3 pColor, float pFogStart, float pFogEnd)
	{
		mColor.r = pColor.x;
		mColor.g = pColor.y;
		mColor.b = pColor.z;
		
		SetColor(mColor, pFogStart, pFogEnd);
	}
	
	void SetColor(Color  pColor, float pFogStart, float pFogEnd)
	{
		RenderSettings.fogColor = pColor;
		RenderSettings.fogStartDistance = pFogStart;
		RenderSettings.fogEndDistance = pFogEnd;
		mCamera.backgroundColor = pColor;
	}
}

/*
 * Blends the fog colour and a background camera's clear colour endlessly between colours drawn at
 * random from a fixed palette, taking one second per blend.
 */
using UnityEngine;

public class ColorRandomizer : MonoBehaviour {
	public Camera 	_BGCam;
	float			mCount;
	float			mProgress;
	bool 			mbAnimating = false;
	float 			mTime = 1;
	Vector3 		mStartColor = new Vector3(0,0,0);
	Vector3 		mColorDiff = new Vector3(0,0,0);
	Vector3 		mCurColor = new Vector3(0,0,0);
	Color 			mColor = new Color(1,1,1);

	// Use this for initialization
	void Start () {
		Color 	tColor = getRandomColor();
		mStartColor.Set(tColor.r, tColor.g, tColor.b);
		SetColor(tColor);
		GetNextColor();
	}

	void GetNextColor()
	{
		Color 	tColor = getRandomColor();
		
		mColorDiff.Set(tColor.r - mStartColor.x, tColor.g - mStartColor.y, tColor.b - mStartColor.z);
		mCurColor.Set(mStartColor.x, mStartColor.y, mStartColor.z);
		mbAnimating = true;
		// mStartColor is not set here, because Update copies the reached colour into it before
		// calling again, so each blend starts where the last one ended.
		mCount = 0;
	}

	// Update is called once per frame
	void Update () {
		if(mbAnimating) {
			mCount += Time.deltaTime;
			// With mTime at 1, a point 0.25 s into a blend gives progress 0.25, a quarter of the
			// way to the target.
			mProgress = mCount / mTime;
			if(mProgress >= 1) {
				mProgress = 1;
				SetProgress(1);
				mStartColor = mCurColor;
				GetNextColor();
			}
			else {
				SetProgress(mProgress);
			}
		}
	}

	void SetProgress(float tProgress)
	{
		mCurColor = mStartColor + (mColorDiff * tProgress);
		SetColor(mCurColor);
	}

	Color getRandomColor()
	{
		// With integer arguments the upper bound is excluded, giving 0 to 4, one value per case.
		// Two draws can land on the same colour, which makes a blend with no visible change.
		int		tRand = Random.Range(0, 5);
		Color 	tColor = new Color(1, 1, 1);

		switch (tRand) {
		case 0:
			tColor = new Color(236, 137, 158) / 255;
			break;
		case 1:
			tColor = new Color(157, 104, 138) / 255;
			break;
		case 2:
			tColor = new Color(74, 168, 161) / 255;
			break;
		case 3:
			tColor = new Color(151, 91, 113) / 255;
			break;
		case 4:
			tColor = new Color(219, 145, 87) / 255;
			break;
		}
		return tColor;
	}

	void SetRandomColor()
	{
		getRandomColor();
	}

	void SetColor(Vector3 pColor)
	{
		mColor.r = pColor.x;
		mColor.g = pColor.y;
		mColor.b = pColor.z;
		
		SetColor(mColor);
	}

	void SetColor(Color  pColor)
	{
		RenderSettings.fogColor = pColor;
		_BGCam.backgroundColor = pColor;
	}
}

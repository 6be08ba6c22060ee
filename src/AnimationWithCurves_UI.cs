/*
 * UI counterpart that animates a RectTransform's anchored position, rotation or scale, or an
 * Image's fill, RGB colour or alpha, from up to three curves. Start caches the RectTransform and
 * any Image and self-starts if asked. Animate, unlike the non-UI version, re-captures the initial
 * values on every call, then restarts the coroutine for _ModifyProperty by name. Each coroutine
 * advances a clock by scaled delta time every frame and writes the curve results, offset by the
 * captured start values for position, rotation, scale and fill. OnDisable stops the running loop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AnimationWithCurves_UI : ActionScript
{

	public eProperty_UI _ModifyProperty;
	
	public bool 	_SelfStart = true;
	
	public bool 	_ConsiderInialValues = true;
	
	public AnimationCurve _Xcurve;
	
	public AnimationCurve _Ycurve;
	
	public AnimationCurve _Zcurve;
	
	protected Transform mT_Transform;
	
	protected RectTransform mRT_RectTransform;
	
	protected float mfValue = 0.0f;
	
	protected Vector3 mTargetVector = Vector3.zero ;
	
	protected Vector3 mInitialPos = Vector3.zero ;
	protected Vector3 mInitialRot = Vector3.zero;
	protected Vector3 mInitialScale = Vector3.zero ;
	
	protected Color mTargetColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	protected Color mInitialColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	
	protected float mInitialFillValue = 0.0f;
	
	protected float mInitialAlpha = 0.0f;
	
	private UnityEngine.UI.Image mImage ;
	
	void Start ()
	{
		mT_Transform = transform ;
		
		mRT_RectTransform = mT_Transform.GetComponent<RectTransform>() ;
		
		if(mT_Transform.GetComponent<UnityEngine.UI.Image>() != null)
			mImage = mT_Transform.GetComponent<UnityEngine.UI.Image>() ;
			
		if(_SelfStart == true)
		{
			Animate() ;
		}
	}
	
	public override void Animate () 
	{
		// Capturing here means each Animate call adds the curves to wherever the element sits at
		// that moment, so repeated calls can accumulate offsets when a curve does not end at zero.
		if(_ConsiderInialValues == true)
		{
			mInitialPos = mRT_RectTransform.anchoredPosition3D ;
			mInitialRot = transform.eulerAngles ;
			mInitialScale = transform.localScale ;
			
			// Colour, fill and alpha bases are read only when an Image was found in Start.
			if(mImage != null)
			{
				mInitialColor = mImage.color;
				mInitialFillValue = mImage.fillAmount ;
				mInitialAlpha = mImage.color.a ;
			}
		}
		
		mfValue = 0.0f ;
		
		switch(_ModifyProperty)
		{
			case eProperty_UI.Position:
			{
				// Stop-then-start by name restarts the loop from time zero instead of stacking a
				// second one.
				StopCoroutine("StartAnimation_Position");
				StartCoroutine("StartAnimation_Position");
				break;
			}
			case eProperty_UI.Rotation:
			{
				StopCoroutine("StartAnimation_Rotation");
				StartCoroutine("StartAnimation_Rotation");
				break;
			}
			case eProperty_UI.Scale:
			{
				StopCoroutine("StartAnimation_Scale");
				StartCoroutine("StartAnimation_Scale");
				break;	
			}
			case eProperty_UI.FillAmount:
			{
				StopCoroutine("StartAnimation_Fill");
				StartCoroutine("StartAnimation_Fill");
				break;
			}
			case eProperty_UI.color:
			{
				StopCoroutine("StartAnimation_Color");
				StartCoroutine("StartAnimation_Color");
				break;
			}
			case eProperty_UI.Alpha:
			{
				StopCoroutine("StartAnimation_Alpha");
				StartCoroutine("StartAnimation_Alpha");
				break;
			}
		}
	}
	
	public override void StopAnimating () 
	{
		switch(_ModifyProperty)
		{
			case eProperty_UI.Position:
			{
				StopCoroutine("StartAnimation_Position");
				break;
			}
			case eProperty_UI.Rotation:
			{
				StopCoroutine("StartAnimation_Rotation");
				break;
			}
			case eProperty_UI.Scale:
			{
				StopCoroutine("StartAnimation_Scale");
				break;
			}
			case eProperty_UI.FillAmount:
			{
				StopCoroutine("StartAnimation_Fill");
				break;
			}
			case eProperty_UI.color:
			{
				StopCoroutine("StartAnimation_Color");
				break;
			}
			case eProperty_UI.Alpha:
			{
				StopCoroutine("StartAnimation_Alpha");
				break;
			}
		}
		
		// Resetting the clock changes no output until the next Animate, since the stopped loop no
		// longer writes.
		mfValue = 0.0f ;
	}
	
	private IEnumerator StartAnimation_Scale ()
	{
		mfValue = 0.0f;

		while(true)
		{
			yield return null ;
			
			// With _TimeScale 2 the curve is read twice as fast: at 30 fps each frame adds about
			// 0.067.
			mfValue += Time.deltaTime * AnimationStateController._TimeScale;
			
			mTargetVector.x = _Xcurve.Evaluate(mfValue);
			mTargetVector.y = _Ycurve.Evaluate(mfValue);
			mTargetVector.z = _Zcurve.Evaluate(mfValue);						
		
			mT_Transform.localScale = mInitialScale + mTargetVector ;
		}
	}
	
	private IEnumerator StartAnimation_Position ()
	{
		mfValue = 0.0f;

		while(true)
		{
			yield return null ;
			
			mfValue += Time.deltaTime * AnimationStateController._TimeScale;
			
			mTargetVector.x = _Xcurve.Evaluate(mfValue);
			mTargetVector.y = _Ycurve.Evaluate(mfValue);
			mTargetVector.z = _Zcurve.Evaluate(mfValue);						
		
			// Position uses anchoredPosition3D, so offsets are relative to the anchors, not world
			// space.
			mRT_RectTransform.anchoredPosition3D = mInitialPos + mTargetVector ;
		}
	}
	
	private IEnumerator StartAnimation_Rotation ()
	{
		mfValue = 0.0f;

		while(true)
		{
			yield return null ;
			
			mfValue += Time.deltaTime * AnimationStateController._TimeScale;
			
			mTargetVector.x = _Xcurve.Evaluate(mfValue);
			mTargetVector.y = _Ycurve.Evaluate(mfValue);
			mTargetVector.z = _Zcurve.Evaluate(mfValue);						
		
			mT_Transform.eulerAngles = mInitialRot + mTargetVector ;
		}
	}
	
	private IEnumerator StartAnimation_Color ()
	{
		mfValue = 0.0f;

		while(true)
		{
			yield return null ;
			
			mfValue += Time.deltaTime * AnimationStateController._TimeScale;
			
			// The X, Y and Z curves feed red, green and blue as absolute values, not as offsets
			// from the initial colour.
			mTargetColor.r = _Xcurve.Evaluate(mfValue);
			mTargetColor.g = _Ycurve.Evaluate(mfValue);
			mTargetColor.b = _Zcurve.Evaluate(mfValue);						
			// Alpha is pinned to the value captured at the last Animate, or 1 if nothing was
			// captured.
			mTargetColor.a = mInitialColor.a;
			
			mImage.color = mTargetColor ;
		}
	}
	
	private IEnumerator StartAnimation_Fill ()
	{
		mfValue = 0.0f;

		while(true)
		{
			yield return null ;
			
			mfValue += Time.deltaTime * AnimationStateController._TimeScale;
			
			// Only the X curve is used; for example, an initial fill of 0.2 with a curve value of
			// 0.5 gives 0.7.
			mImage.fillAmount = mInitialFillValue + _Xcurve.Evaluate(mfValue) ;
		}
	}

	private IEnumerator StartAnimation_Alpha ()
	{
		mfValue = 0.0f;

		while(true)
		{
			yield return null ;
			
			mfValue += Time.deltaTime * AnimationStateController._TimeScale;
			
			// Reading the current colour keeps RGB changes made elsewhere, and only alpha is
			// replaced by the absolute X-curve value.
			mTargetColor = mImage.color ;
			mTargetColor.a = _Xcurve.Evaluate(mfValue);
			
			mImage.color = mTargetColor ;
		}
	}
	
	void OnDisable () 
	{
		StopAnimating();
	}
}

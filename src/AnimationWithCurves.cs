/*
 * Drives one transform property, chosen by _ModifyProperty, from three animation curves, one per
 * axis. Start captures the initial position, rotation and scale, then calls Animate if _SelfStart
 * is set. Animate restarts the matching coroutine by name, and that coroutine advances a clock
 * scaled by AnimationStateController._TimeScale each frame, samples the curves at that time and
 * adds the result to the captured initial value. StopAnimating and OnDisable halt the coroutine,
 * and the property keeps its last written value.
 */
using UnityEngine;
using System.Collections;

public class AnimationWithCurves : ActionScript {

	public eProperty _ModifyProperty;
	
	public bool 	_SelfStart = true;
	
	public bool 	_ConsiderInialValues = true;
	
	public AnimationCurve _Xcurve;
	
	public AnimationCurve _Ycurve;
	
	public AnimationCurve _Zcurve;
	
	protected Transform mT_Transform;
	
	protected float mfValue = 0.0f;
	
	protected Vector3 mTargetVector = new Vector3(0.0f, 0.0f, 0.0f) ;
	
	protected Vector3 mTargetRot = new Vector3(0.0f, 0.0f, 0.0f) ;
	
	protected Vector3 mInitialPos = new Vector3(0.0f, 0.0f, 0.0f) ;
	protected Vector3 mInitialRot = new Vector3(0.0f, 0.0f, 0.0f) ;
	protected Vector3 mInitialScale = new Vector3(0.0f, 0.0f, 0.0f) ;
	
	void Start ()
	{
		mT_Transform = transform ;
		
		// Initial values stay zero when this is false, so the curves then give absolute values
		// rather than offsets; they are captured once here, not on each Animate.
		if(_ConsiderInialValues == true)
		{
			mInitialPos = transform.position ;
			mInitialRot = transform.eulerAngles ;
			mInitialScale = transform.localScale ;
		}
		
		if(_SelfStart == true)
		{
			Animate() ;
		}
	}
	
	public override void Animate () 
	{
		mfValue = 0.0f ;
		
		switch(_ModifyProperty)
		{
			case eProperty.Position:
			{
				// Stopping by name first keeps a repeated Animate from running two loops on the
				// same property, and the restart resets the clock to zero.
				StopCoroutine("StartAnimation_Position");
				StartCoroutine("StartAnimation_Position");
				break;
			}
			case eProperty.Rotation:
			{
				StopCoroutine("StartAnimation_Rotation");
				StartCoroutine("StartAnimation_Rotation");
				break;
			}
			case eProperty.Scale:
			{
				StopCoroutine("StartAnimation_Scale");
				StartCoroutine("StartAnimation_Scale");
				break;	
			}
		}
	}
	
	public override void StopAnimating () 
	{
		switch(_ModifyProperty)
		{
			case eProperty.Position:
			{
				StopCoroutine("StartAnimation_Position");
				break;
			}
			case eProperty.Rotation:
			{
				StopCoroutine("StartAnimation_Rotation");
				break;
			}
			case eProperty.Scale:
			{
				StopCoroutine("StartAnimation_Scale");
				break;
			}
		}
		
		mfValue = 0.0f ;
	}
	
	private IEnumerator StartAnimation_Scale ()
	{
		mfValue = 0.0f;

		while(true)
		{
			// The first sample comes a frame after the start, so the property is not touched in
			// the frame that called Animate.
			yield return null ;
			
			// Time is in curve units; with _TimeScale 0.5 at 60 fps each frame adds 1/120, so the
			// clock reaches 1.0 after about two seconds.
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
		
			mT_Transform.position = mInitialPos + mTargetVector ;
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
	
	void OnDisable () 
	{
		StopAnimating();
	}
}

/*
 * Plays a named set of fog animations through the FogColorAnimator on the same object. Each
 * animation's completion callback starts the next one, so a set keeps running until another set is
 * chosen.
 */
using UnityEngine;

public class FogAnimator : MonoBehaviour {
	// manages the fog change
	/// <summary>
	/// The name of the current animation.
	/// </summary>
	public 	string 					_CurrentAnimation = "Default";
	/// <summary>
	/// The animation set.
	/// </summary>
	public 	FogAnimationSet[] 		_FogAnimationSet;
	
	FogColorAnimator				mAnimator;
	FogAnimationSet					mAnimationSet;
	int								mIndex;

	void Awake()
	{
		mAnimator = GetComponent<FogColorAnimator>();
	}

	void Start()
	{
		DoFogAnimation(_CurrentAnimation);
	}

	void AnimateFog()
	{
		// Random sets pick any entry each time and may repeat one, while sequence sets step
		// through their entries in order.
		if(mAnimationSet._Type == eFogAnimationType.Random_Change) {
			FogAnimation		lDisplayAnimation	= mAnimationSet._Animations[Random.Range(0, mAnimationSet._Animations.Length)];
			
			mAnimator.ChangeToColor(lDisplayAnimation._FogColor,
			                        lDisplayAnimation._FogStart,
			                        lDisplayAnimation._FogEnd,
			                        lDisplayAnimation._Duration,
			                       	AnimateFog);
		}
		else if(mAnimationSet._Type == eFogAnimationType.Sequence_Change) {
			// Wrapping before use keeps the index in range: with three entries the order runs 0,
			// 1, 2, 0 and on.
			mIndex %= mAnimationSet._Animations.Length;
			FogAnimation		lDisplayAnimation	= mAnimationSet._Animations[mIndex];
			
			mAnimator.ChangeToColor(lDisplayAnimation._FogColor,
			                        lDisplayAnimation._FogStart,
			                        lDisplayAnimation._FogEnd,
			                        lDisplayAnimation._Duration,
			                       	AnimateFog);
			mIndex ++;
		}
	}

	FogAnimationSet LoadAnimationSet(string pName)
	{
		FogAnimationSet		lAnimationSet = null;
		
		// The loop does not stop at a match, so with duplicate names the last set wins, and with
		// no match it returns null.
		for(int i = 0; i < _FogAnimationSet.Length; i ++) {
			if(_FogAnimationSet[i]._Name == pName) {
				lAnimationSet = _FogAnimationSet[i];
			}
		}
		return lAnimationSet;
	}

	public void DoFogAnimation(string pAnimationName)
	{
		FogAnimationSet		tSet = LoadAnimationSet(pAnimationName);
		// An unknown name leaves the current set and its running animation as they were.
		if(tSet != null) {
			mAnimationSet = tSet;
			mIndex = 0;
			AnimateFog();
		}
	}
	
}

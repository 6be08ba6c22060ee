/*
 * Stores named layout snapshots for one RectTransform and its GUIItem and tweens between them.
 * AnimateToState compares each stored property with the current one and builds an action only for
 * those that differ. It runs them together under the state's easing curve after its delay, then
 * calls the caller's callback. SetAnimationStateWithType captures the current layout into a state
 * and LoadAnimationStateWithType snaps the layout to one. The add, remove and clear methods
 * reshape the state array.
 */
using UnityEngine;

using System.Collections.Generic;

using TorlaDex.CAction;

public class GUIAnimator : MonoBehaviour {

	/// <summary>
    /// 需要處理的RectTransform
    /// </summary>
    private RectTransform mRectTransform;
    private GUIItem mItem;

	/// <summary>
	/// Callback from the latest AnimateToState call; a new call replaces it before the previous set
	/// can finish.
	/// </summary>
	private System.Action mOnAnimationComplete;

	private GUIAnimationState mTargetAnimationState;
	/// <summary>
	/// The running action set. It is non-null only between the start of an animation and its
	/// completion or stop.
	/// </summary>
	private CActionSet mActionSet;
	private bool mbAnimation = false;
	
	public GUIAnimationState[] _GUIAnimationState = new GUIAnimationState[0];
	[HideInInspector]
	public eAnimatedStateType _EditorCurrentAnimationState;
	[HideInInspector]
	public bool _EditorStateExisting = false;

	// Use this for initialization
	void Awake () {

		mRectTransform = GetComponent<RectTransform>();
		mItem = GetComponent<GUIItem>();
	}

	public bool AnimateToState(eAnimatedStateType pType, System.Action pActionComplete, bool pbImmediate)
	{
		// Stopping first makes a new request interrupt the previous one, so the two don't run at
		// once on the same RectTransform.
		if(mActionSet != null)
		{
			StopAllActions();
		}

		        mOnAnimationComplete = pActionComplete;
		mTargetAnimationState = GetAnimationStateWithType(pType);
		if(mTargetAnimationState != null)
		{
			List<CAction> tActions = new List<CAction>();

			float tfAnimationTime = mTargetAnimationState._AnimationTime;
			float tfAnimtionDelay = mTargetAnimationState._Delay;
			// Immediate only shortens the delay to 0.01 seconds; the tween still lasts
			// _AnimationTime.
			if(pbImmediate)
			{
				tfAnimtionDelay = 0.01f;
			}

			Vector3 tPositionDiff = mTargetAnimationState._Position-mRectTransform.anchoredPosition3D;
			// A squared distance under 0.001 counts as equal and adds no action. An offset of
			// (0.03, 0, 0) gives 0.0009 and is skipped.
			if(Vector3.SqrMagnitude(tPositionDiff) >= 0.001f)
			{
				CRTMoveTo tRTMoveTo = CRTMoveTo.MoveTo(mRectTransform, mTargetAnimationState._Position, tfAnimationTime);
				tActions.Add(tRTMoveTo);
			}

			Vector2 tSizeDiff = mTargetAnimationState._Size-mRectTransform.sizeDelta;
			if(Vector2.SqrMagnitude(tSizeDiff) >= 0.001f)
			{
				CRTChangeSizeTo tRTChangeSizeTo = CRTChangeSizeTo.ChangeSizeTo(mRectTransform, mTargetAnimationState._Size, tfAnimationTime);
				tActions.Add(tRTChangeSizeTo);
			}

			Vector2 tAnchorMinDiff = mTargetAnimationState._AnchorMin-mRectTransform.anchorMin;
			Vector2 tAnchorMaxDiff = mTargetAnimationState._AnchorMax-mRectTransform.anchorMax;
			if(Vector2.SqrMagnitude(tAnchorMinDiff) >= 0.001f || Vector2.SqrMagnitude(tAnchorMaxDiff) >= 0.001f)
			{
				CRTAnchorTo tRTAnchorTo = CRTAnchorTo.ChangeAnchorTo(mRectTransform, mTargetAnimationState._AnchorMin, mTargetAnimationState._AnchorMax, tfAnimationTime);
				tActions.Add(tRTAnchorTo);
			}

			Vector2 tPivotDiff = mTargetAnimationState._Pivot-mRectTransform.pivot;
			if(Vector2.SqrMagnitude(tPivotDiff) >= 0.001f)
			{
				CRTPivotTo tRTPivotTo = CRTPivotTo.ChangePivotTo(mRectTransform, mTargetAnimationState._Pivot, tfAnimationTime);
				tActions.Add(tRTPivotTo);
			}

			// Uses world eulerAngles, the same value SetAnimationStateWithType stores.
			Vector3 tRotationDiff = mTargetAnimationState._Rotation - mRectTransform.eulerAngles;
			if(Vector3.SqrMagnitude(tRotationDiff) >= 0.001f)
			{
				CRTRotateTo tRTRotateTo = CRTRotateTo.Rotate(mRectTransform, mTargetAnimationState._Rotation, tfAnimationTime);
				tActions.Add(tRTRotateTo);
			}

			Vector3 tScaleDiff = mTargetAnimationState._Scale - mRectTransform.localScale;
			if(Vector3.SqrMagnitude(tScaleDiff) >= 0.001f)
			{
				CRTScaleTo tRTScaleTo = CRTScaleTo.ScaleTo(mRectTransform, mTargetAnimationState._Scale, tfAnimationTime);
				tActions.Add(tRTScaleTo);
			}

			// Color converts to a Vector4 of r, g, b, a, so the same squared threshold covers all
			// four channels together.
			Vector4 tColorDiff = mTargetAnimationState._Color - mItem.GetColor();
			if(Vector4.SqrMagnitude(tColorDiff) >= 0.001f)
			{
				CUIChageColorTo tUIChageColorTo = CUIChageColorTo.ChangeColorTo(mItem, mTargetAnimationState._Color, tfAnimationTime);
				tActions.Add(tUIChageColorTo);
			}
			// The delay runs first, then all collected actions in parallel, with progress eased by
			// the state's curve. When nothing differs, the spawn is empty.
			CDelayTime tDelayTime = CDelayTime.Delay(tfAnimtionDelay);
			CSpawnAction tSpawnAction = CSpawnAction.SpawnWithActions(tActions);
			CEaseWRTCurve tEaseWRTCurve = CEaseWRTCurve.EaseWith(tSpawnAction, mTargetAnimationState._Curve);

			CSequence tSequence = CSequence.SequenceWithActions(tDelayTime, tEaseWRTCurve);

			// OnAnimationsComplete is passed in as the handler for the end of the sequence.
			mActionSet = CActionSet.CreateAndRunWithMainAction(tSequence, OnAnimationsComplete, eActionUpdateMode.Update_FPSIndependant);

			return true;
		}
		// Returns false with any previous animation already stopped and its callback already
		// replaced.
		return false;
	}

	private void  StopAllActions()
    {
        if(mActionSet != null)
        {
            mActionSet.Stop();
            mActionSet = null;
        }
    }

	void OnAnimationsComplete()
	{
		mbAnimation = false;
		
		// The set is released before the caller's callback runs, so the callback may start the next one.
		StopAllActions();
		mOnAnimationComplete();
	}


	public GUIAnimationState GetAnimationStateWithType(eAnimatedStateType pType)
	{
		GUIAnimationState tData = null;
		// There is no early exit, so with duplicate types the last match wins. Returns null when
		// none matches.
		for(int i=0; i<_GUIAnimationState.Length; i++)
		{
			if(_GUIAnimationState[i]._AnimatedStateType == pType)
			{
				tData = _GUIAnimationState[i];
			}
		}

		return tData;
	}

	public void LoadAnimationStateWithType(eAnimatedStateType pType)
	{
		_EditorCurrentAnimationState = pType;
		
		// Components are fetched again so this works without relying on Awake having run.
		mRectTransform = GetComponent<RectTransform>();
		mItem = GetComponent<GUIItem>();
		
		GUIAnimationState tData = GetAnimationStateWithType(pType);
		if(tData != null)
		{
			_EditorStateExisting = true;
			mRectTransform.anchoredPosition3D = tData._Position;
			mRectTransform.anchorMin = tData._AnchorMin;
			mRectTransform.anchorMax = tData._AnchorMax;
			mRectTransform.pivot = tData._Pivot;
			mRectTransform.sizeDelta = tData._Size;
			mRectTransform.eulerAngles = tData._Rotation;
			mRectTransform.localScale = tData._Scale;
			mItem.SetColor(tData._Color);
		}
	}

	public void SetAnimationStateWithType(eAnimatedStateType pType)
	{
		mRectTransform = GetComponent<RectTransform>();
		mItem = GetComponent<GUIItem>();
		
		GUIAnimationState tData = GetAnimationStateWithType(pType);
		// A missing state is created from the current layout and appended. An existing one is
		// overwritten in place and keeps its type, time, delay and curve.
		if(tData == null)
		{
			_EditorStateExisting = true;

			tData = new GUIAnimationState();
			tData._AnimatedStateType = pType;
			tData._Position = mRectTransform.anchoredPosition3D;
			tData._AnchorMin = mRectTransform.anchorMin;
			tData._AnchorMax = mRectTransform.anchorMax;
			tData._Pivot = mRectTransform.pivot;
			tData._Size = mRectTransform.sizeDelta;
			tData._Rotation = mRectTransform.eulerAngles;
			tData._Scale = mRectTransform.localScale;
			tData._Color = mItem.GetColor();
			AddAnimationState(tData);
		}
		else
		{
			_EditorStateExisting = true;

			tData._Position = mRectTransform.anchoredPosition3D;
			tData._AnchorMin = mRectTransform.anchorMin;
			tData._AnchorMax = mRectTransform.anchorMax;
			tData._Pivot = mRectTransform.pivot;
			tData._Size = mRectTransform.sizeDelta;
			tData._Rotation = mRectTransform.eulerAngles;
			tData._Scale = mRectTransform.localScale;
			tData._Color = mItem.GetColor();
		}
	}

	private void AddAnimationState(GUIAnimationState tData)
	{
		GUIAnimationState[] tAnimationStates = _GUIAnimationState;
		// Grows the array by one and appends the new state, so 2 states become 3 with the new one
		// last.
		_GUIAnimationState = new GUIAnimationState[tAnimationStates.Length+1];
		for(int i=0; i<tAnimationStates.Length; i++)
		{
			_GUIAnimationState[i] = tAnimationStates[i];
		}
		_GUIAnimationState[_GUIAnimationState.Length-1] = tData;
	}


	public void RemoveAnimationState(eAnimatedStateType pType)
	{
		GUIAnimationState tData = GetAnimationStateWithType(pType);
		Debug.Log(pType);
		if(tData != null)
		{
			_EditorStateExisting = false;
			GUIAnimationState[] tAnimationStates = _GUIAnimationState;
			// Copies every state of another type, in order, into an array one shorter, then cuts it to
			// those copied (a type stored twice leaves no empty slot).
			_GUIAnimationState = new GUIAnimationState[tAnimationStates.Length-1];
			
			int tnNewArrayIndex = 0;
			for(int i=0; i<tAnimationStates.Length; i++)
			{
				if(tAnimationStates[i]._AnimatedStateType != pType)
				{
					_GUIAnimationState[tnNewArrayIndex] = tAnimationStates[i];
					tnNewArrayIndex++;
				}
			}
			System.Array.Resize(ref _GUIAnimationState, tnNewArrayIndex);
		}
		else
		{
			Debug.Log("No animation data found with type: " + pType);
		}
	}

	public void ClearAllAnimationState()
	{
		_EditorStateExisting = false;
		// Replaced with an empty array rather than null, so loops over it run zero times.
		_GUIAnimationState = new GUIAnimationState[0];
	}

	void OnDestroy()
	{
		// Stops any running set so it doesn't keep driving this object after it is destroyed.
		StopAllActions();
	}
}

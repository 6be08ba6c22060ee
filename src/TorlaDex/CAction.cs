/*
 * Small timed actions run frame by frame: delays, calls, sequences, parallel spawns, curve easing
 * and tweens of a Transform, a RectTransform or a GUIItem colour. Every action is driven by its
 * progress (0 at its start, 1 at its end); a tween reads its start value when it starts and moves
 * from there to its target. A CActionSet runs one main action until it is done, then calls its
 * callback. All running sets are stepped by one kept runner object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TorlaDex.CAction
{
public enum eActionUpdateMode
{
	Update_FPSIndependant,
	Update_FPSDependant
}

#region Base
public class CAction
{
	protected float mfDuration;
	private float mfElapsed;

	public float Duration
	{
		get
		{
			return mfDuration;
		}
	}

	public bool IsDone
	{
		get
		{
			return mfElapsed >= mfDuration;
		}
	}

	/// <summary>
	/// Called once when the action begins; tweens read their start values here.
	/// </summary>
	public virtual void StartAction()
	{
		mfElapsed = 0.0f;
	}

	public void Step(float pDeltaTime)
	{
		mfElapsed += pDeltaTime;
		float tfProgress = 1.0f;
		if(mfDuration > 0.0f && mfElapsed < mfDuration)
		{
			tfProgress = mfElapsed/mfDuration;
		}
		SetProgress(tfProgress);
	}

	public virtual void SetProgress(float pProgress)
	{
	}
}

/// <summary>
/// Runs one main action each frame until it is done, then calls the callback. Stop ends it
/// without the callback.
/// </summary>
public class CActionSet
{
	private CAction mMainAction;
	private System.Action mOnComplete;
	private eActionUpdateMode meUpdateMode;
	private bool mbRunning;

	/// <summary>
	/// The step of Update_FPSDependant: one frame at the game's target rate of 50.
	/// </summary>
	private const float FIXED_STEP = 1.0f/50.0f;

	public static CActionSet CreateAndRunWithMainAction(CAction pAction, System.Action pOnComplete, eActionUpdateMode pUpdateMode)
	{
		CActionSet tSet = new CActionSet();
		tSet.mMainAction = pAction;
		tSet.mOnComplete = pOnComplete;
		tSet.meUpdateMode = pUpdateMode;
		tSet.mbRunning = true;
		pAction.StartAction();
		CActionRunner.Instance.AddSet(tSet);
		return tSet;
	}

	public bool IsRunning
	{
		get
		{
			return mbRunning;
		}
	}

	public void Stop()
	{
		mbRunning = false;
	}

	/// <summary>
	/// One frame of the set. The callback runs after the set has stopped, so it may start or stop
	/// other sets.
	/// </summary>
	public void UpdateSet()
	{
		if(!mbRunning)
		{
			return;
		}
		float tfDelta = Time.deltaTime;
		if(meUpdateMode == eActionUpdateMode.Update_FPSDependant)
		{
			tfDelta = FIXED_STEP;
		}
		mMainAction.Step(tfDelta);
		if(mbRunning && mMainAction.IsDone)
		{
			mbRunning = false;
			if(mOnComplete != null)
			{
				mOnComplete();
			}
		}
	}
}

/// <summary>
/// The kept object that steps every running CActionSet once a frame. A set that throws (its target
/// destroyed, say) is logged and stopped; the others go on.
/// </summary>
public class CActionRunner : MonoBehaviour
{
	private static CActionRunner _Instance = null;
	public static CActionRunner Instance
	{
		get
		{
			if(_Instance == null)
			{
				GameObject lSinglton = new GameObject();
				DontDestroyOnLoad(lSinglton);
				lSinglton.name = "CActionRunner";
				_Instance = lSinglton.AddComponent<CActionRunner>();
			}
			return _Instance;
		}
	}

	private List<CActionSet> mSets = new List<CActionSet>();

	public void AddSet(CActionSet pSet)
	{
		mSets.Add(pSet);
	}

	void Update()
	{
		// Sets added during this pass wait for the next frame.
		CActionSet[] tSets = mSets.ToArray();
		for(int i=0; i<tSets.Length; i++)
		{
			try
			{
				tSets[i].UpdateSet();
			}
			catch(System.Exception e)
			{
				Debug.Log(e.ToString());
				tSets[i].Stop();
			}
		}
		mSets.RemoveAll(IsStopped);
	}

	private static bool IsStopped(CActionSet pSet)
	{
		return !pSet.IsRunning;
	}
}
#endregion

#region Timing
public class CDelayTime : CAction
{
	public static CDelayTime Delay(float pTime)
	{
		CDelayTime tAction = new CDelayTime();
		tAction.mfDuration = pTime;
		return tAction;
	}
}

public class CCallFunc : CAction
{
	private System.Action mCallBack;
	private bool mbCalled;

	public static CCallFunc CallBackWith(System.Action pCallBack)
	{
		CCallFunc tAction = new CCallFunc();
		tAction.mCallBack = pCallBack;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mbCalled = false;
	}

	public override void SetProgress(float pProgress)
	{
		if(!mbCalled && pProgress >= 1.0f)
		{
			mbCalled = true;
			mCallBack();
		}
	}
}

/// <summary>
/// Runs its actions one after another; each starts when the one before it ends.
/// </summary>
public class CSequence : CAction
{
	private CAction[] mActions;
	private int miCurrent;
	private float mfCurrentStart;

	public static CSequence SequenceWithActions(CAction pFirst, CAction pSecond)
	{
		return SequenceWithActions(new CAction[]{pFirst, pSecond});
	}

	public static CSequence SequenceWithActions(CAction[] pActions)
	{
		CSequence tAction = new CSequence();
		tAction.mActions = pActions;
		for(int i=0; i<pActions.Length; i++)
		{
			tAction.mfDuration += pActions[i].Duration;
		}
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		miCurrent = 0;
		mfCurrentStart = 0.0f;
		if(mActions.Length > 0)
		{
			mActions[0].StartAction();
		}
	}

	public override void SetProgress(float pProgress)
	{
		float tfTime = pProgress*mfDuration;
		while(miCurrent < mActions.Length)
		{
			CAction tAction = mActions[miCurrent];
			float tfLocal = tfTime-mfCurrentStart;
			if(pProgress >= 1.0f || tAction.Duration <= 0.0f || tfLocal >= tAction.Duration)
			{
				tAction.SetProgress(1.0f);
				mfCurrentStart += tAction.Duration;
				miCurrent++;
				if(miCurrent < mActions.Length)
				{
					mActions[miCurrent].StartAction();
				}
			}
			else
			{
				tAction.SetProgress(tfLocal/tAction.Duration);
				break;
			}
		}
	}
}

/// <summary>
/// Runs its actions together; it lasts as long as the longest, and an empty one is done at once.
/// </summary>
public class CSpawnAction : CAction
{
	private CAction[] mActions;

	public static CSpawnAction SpawnWithActions(List<CAction> pActions)
	{
		return SpawnWithActions(pActions.ToArray());
	}

	public static CSpawnAction SpawnWithActions(CAction[] pActions)
	{
		CSpawnAction tAction = new CSpawnAction();
		tAction.mActions = pActions;
		for(int i=0; i<pActions.Length; i++)
		{
			tAction.mfDuration = Mathf.Max(tAction.mfDuration, pActions[i].Duration);
		}
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		for(int i=0; i<mActions.Length; i++)
		{
			mActions[i].StartAction();
		}
	}

	public override void SetProgress(float pProgress)
	{
		for(int i=0; i<mActions.Length; i++)
		{
			float tfDuration = mActions[i].Duration;
			float tfProgress = 1.0f;
			if(tfDuration > 0.0f)
			{
				tfProgress = pProgress*mfDuration/tfDuration;
				// A shorter action stops at its end; an eased overshoot past 1 is kept only for
				// the longest.
				if(tfProgress > 1.0f && (tfDuration < mfDuration || pProgress <= 1.0f))
				{
					tfProgress = 1.0f;
				}
			}
			mActions[i].SetProgress(tfProgress);
		}
	}
}

/// <summary>
/// Runs its inner action with the progress mapped through a curve.
/// </summary>
public class CEaseWRTCurve : CAction
{
	private CAction mAction;
	private AnimationCurve mCurve;

	public static CEaseWRTCurve EaseWith(CAction pAction, AnimationCurve pCurve)
	{
		CEaseWRTCurve tAction = new CEaseWRTCurve();
		tAction.mAction = pAction;
		tAction.mCurve = pCurve;
		tAction.mfDuration = pAction.Duration;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mAction.StartAction();
	}

	public override void SetProgress(float pProgress)
	{
		mAction.SetProgress(mCurve.Evaluate(pProgress));
	}
}
#endregion

#region Tweens
public class CMoveTo : CAction
{
	private Transform mTransform;
	private Vector3 mvStart;
	private Vector3 mvTarget;

	public static CMoveTo Move(Transform pTransform, Vector3 pTarget, float pTime)
	{
		CMoveTo tAction = new CMoveTo();
		tAction.mTransform = pTransform;
		tAction.mvTarget = pTarget;
		tAction.mfDuration = pTime;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mvStart = mTransform.position;
	}

	public override void SetProgress(float pProgress)
	{
		mTransform.position = mvStart+(mvTarget-mvStart)*pProgress;
	}
}

public class CRTMoveTo : CAction
{
	private RectTransform mRectTransform;
	private Vector3 mvStart;
	private Vector3 mvTarget;

	public static CRTMoveTo MoveTo(RectTransform pRectTransform, Vector3 pTarget, float pTime)
	{
		CRTMoveTo tAction = new CRTMoveTo();
		tAction.mRectTransform = pRectTransform;
		tAction.mvTarget = pTarget;
		tAction.mfDuration = pTime;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mvStart = mRectTransform.anchoredPosition3D;
	}

	public override void SetProgress(float pProgress)
	{
		mRectTransform.anchoredPosition3D = mvStart+(mvTarget-mvStart)*pProgress;
	}
}

public class CRTChangeSizeTo : CAction
{
	private RectTransform mRectTransform;
	private Vector2 mvStart;
	private Vector2 mvTarget;

	public static CRTChangeSizeTo ChangeSizeTo(RectTransform pRectTransform, Vector2 pTarget, float pTime)
	{
		CRTChangeSizeTo tAction = new CRTChangeSizeTo();
		tAction.mRectTransform = pRectTransform;
		tAction.mvTarget = pTarget;
		tAction.mfDuration = pTime;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mvStart = mRectTransform.sizeDelta;
	}

	public override void SetProgress(float pProgress)
	{
		mRectTransform.sizeDelta = mvStart+(mvTarget-mvStart)*pProgress;
	}
}

public class CRTAnchorTo : CAction
{
	private RectTransform mRectTransform;
	private Vector2 mvStartMin;
	private Vector2 mvStartMax;
	private Vector2 mvTargetMin;
	private Vector2 mvTargetMax;

	public static CRTAnchorTo ChangeAnchorTo(RectTransform pRectTransform, Vector2 pAnchorMin, Vector2 pAnchorMax, float pTime)
	{
		CRTAnchorTo tAction = new CRTAnchorTo();
		tAction.mRectTransform = pRectTransform;
		tAction.mvTargetMin = pAnchorMin;
		tAction.mvTargetMax = pAnchorMax;
		tAction.mfDuration = pTime;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mvStartMin = mRectTransform.anchorMin;
		mvStartMax = mRectTransform.anchorMax;
	}

	public override void SetProgress(float pProgress)
	{
		mRectTransform.anchorMin = mvStartMin+(mvTargetMin-mvStartMin)*pProgress;
		mRectTransform.anchorMax = mvStartMax+(mvTargetMax-mvStartMax)*pProgress;
	}
}

public class CRTPivotTo : CAction
{
	private RectTransform mRectTransform;
	private Vector2 mvStart;
	private Vector2 mvTarget;

	public static CRTPivotTo ChangePivotTo(RectTransform pRectTransform, Vector2 pTarget, float pTime)
	{
		CRTPivotTo tAction = new CRTPivotTo();
		tAction.mRectTransform = pRectTransform;
		tAction.mvTarget = pTarget;
		tAction.mfDuration = pTime;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mvStart = mRectTransform.pivot;
	}

	public override void SetProgress(float pProgress)
	{
		mRectTransform.pivot = mvStart+(mvTarget-mvStart)*pProgress;
	}
}

public class CRTRotateTo : CAction
{
	private RectTransform mRectTransform;
	private Vector3 mvStart;
	private Vector3 mvTarget;

	public static CRTRotateTo Rotate(RectTransform pRectTransform, Vector3 pTarget, float pTime)
	{
		CRTRotateTo tAction = new CRTRotateTo();
		tAction.mRectTransform = pRectTransform;
		tAction.mvTarget = pTarget;
		tAction.mfDuration = pTime;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mvStart = mRectTransform.eulerAngles;
	}

	public override void SetProgress(float pProgress)
	{
		mRectTransform.eulerAngles = mvStart+(mvTarget-mvStart)*pProgress;
	}
}

public class CRTScaleTo : CAction
{
	private RectTransform mRectTransform;
	private Vector3 mvStart;
	private Vector3 mvTarget;

	public static CRTScaleTo ScaleTo(RectTransform pRectTransform, Vector3 pTarget, float pTime)
	{
		CRTScaleTo tAction = new CRTScaleTo();
		tAction.mRectTransform = pRectTransform;
		tAction.mvTarget = pTarget;
		tAction.mfDuration = pTime;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mvStart = mRectTransform.localScale;
	}

	public override void SetProgress(float pProgress)
	{
		mRectTransform.localScale = mvStart+(mvTarget-mvStart)*pProgress;
	}
}

public class CUIChageColorTo : CAction
{
	private GUIItem mItem;
	private Color mStart;
	private Color mTarget;

	public static CUIChageColorTo ChangeColorTo(GUIItem pItem, Color pTarget, float pTime)
	{
		CUIChageColorTo tAction = new CUIChageColorTo();
		tAction.mItem = pItem;
		tAction.mTarget = pTarget;
		tAction.mfDuration = pTime;
		return tAction;
	}

	public override void StartAction()
	{
		base.StartAction();
		mStart = mItem.GetColor();
	}

	public override void SetProgress(float pProgress)
	{
		mItem.SetColor(mStart+(mTarget-mStart)*pProgress);
	}
}
#endregion
}

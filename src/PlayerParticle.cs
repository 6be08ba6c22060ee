/*
 * Pooled particle effect driven by its CPoolObject state. Becoming Active restarts the particle
 * system. While Active, it follows an optional target on each physics step, and after _Duration
 * seconds it frees itself to the pool and stops emitting.
 */
using UnityEngine;

public class PlayerParticle : MonoBehaviour 
{
  private CPoolObject mPoolObjScr = null;

	private ParticleSystem mParticleSystem = null;

	private Transform mTransform = null;
	private Transform mTargetTransform = null;

	private ePoolObjectState meState;

	public bool _FixedX = false;
	public bool _FixedY = false;
	public bool _FixedZ = false;

	private float mfCount = 0.0f;
	public float _Duration = 1.0f;


	private Vector3 mDefaultPos = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 mOffset = new Vector3(0.0f, 0.0f, 0.0f); 

	private Vector3 tCurPos = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 tNewPos = new Vector3(0.0f, 0.0f, 0.0f);

	void Awake()
	{
	  mTransform = transform;
    // State changes arrive only through this event, so the object needs a CPoolObject on the same
    // GameObject.
    mPoolObjScr = GetComponent<CPoolObject>();
		if(mPoolObjScr)
		{
			mPoolObjScr._StateChangeEvent += StateChanged;
		}
    mParticleSystem = GetComponent<ParticleSystem>();
	}

	public void SetTarget(Transform pTarget, Vector3 pOffset)
	{
		// Captures the current position as the value for axes flagged fixed, so callers must set
		// the position before calling this.
		mDefaultPos = mTransform.position;
		mTargetTransform = pTarget;
		mOffset = pOffset;
	}


	void StateChanged(ePoolObjectState pState)
	{
		meState = pState;
		switch(pState)
		{
			// InActive, Consumed and Free drop the target, so a reused object never follows an old
			// target; callers set a new one after checkout.
			case ePoolObjectState.InActive:
				mfCount = 0.0f;
				mTargetTransform = null;
			break;

			case ePoolObjectState.Active:
				mfCount = 0.0f;
				mParticleSystem.Simulate(_Duration, true, true);
				mParticleSystem.Play(true);
			break;

			case ePoolObjectState.Consumed:
				mfCount = 0.0f;
				mTargetTransform = null;
			break;

			case ePoolObjectState.Free:
				mfCount = 0.0f;
				mTargetTransform = null;
			break;
		}
	}


	void FixedUpdate()
	{
		if(meState == ePoolObjectState.Active)
		{
			if(mTargetTransform != null)
			{
				// Unfixed axes copy the target, fixed axes keep the SetTarget position, then the
				// offset is added. With _FixedY, default y 2, target (5,0,3) and offset (0,1,0),
				// the result is (5,3,3).
				tCurPos = mDefaultPos;
				tNewPos = mTargetTransform.position;
				
				if(!_FixedX)
				{
					tCurPos.x = tNewPos.x;
				}
				
				if(!_FixedY)
				{
					tCurPos.y = tNewPos.y;
				}
				
				if(!_FixedZ)
				{
					tCurPos.z = tNewPos.z;
				}
				
				tCurPos.Set(tCurPos.x + mOffset.x, tCurPos.y + mOffset.y, tCurPos.z + mOffset.z);
				mTransform.position = tCurPos;

			}

			// A _Duration of zero or less disables auto-release, leaving StopParticle to free the
			// object.
			if(_Duration > 0.0f)
			{
				mfCount += Time.deltaTime;
				if(mfCount >= _Duration)
				{
					if(mPoolObjScr != null)
					{
					  mPoolObjScr.State = ePoolObjectState.Free;
					}
					
					if(mParticleSystem.isPlaying)
					{
						mParticleSystem.Stop(true);
					}
				}
			}
		}
	}
	
	public void StopParticle()
	{
    if(mPoolObjScr != null)
    {
      mPoolObjScr.State = ePoolObjectState.Free;
    }
		
		if(mParticleSystem.isPlaying)
		{
			mParticleSystem.Stop(true);
		}
	}
}

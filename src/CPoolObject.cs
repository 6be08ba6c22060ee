/*
 * Pooled object whose State setter runs the matching transition only when the state changes, then
 * raises _StateChangeEvent. Active re-enables the collider and wakes the rigidbody. Free and
 * Consumed disable the collider, put the rigidbody to sleep and restore the rotation saved in
 * Awake; Free also returns the object to its handler, and Consumed parks it at the handler's
 * holding area.
 */
using UnityEngine;

public class CPoolObject : MonoBehaviour {
    [HideInInspector]
    public int _PoolIndex;
	
	private ePoolObjectState	meState;
	
    protected CPoolHandler mHandler;
    protected float mfCount;
	
	private Collider	mCollider;
	private Rigidbody	mRigidBody;
	private Quaternion	mDefaultRotation;
	
	public delegate void OnStateChanged ( ePoolObjectState pState );
	
    public event OnStateChanged _StateChangeEvent;
	
	
	
	void Awake () {
		if(mCollider == null) {
			mCollider = GetComponent<Collider>();
		}
		if(mRigidBody == null) {
			mRigidBody = GetComponent<Rigidbody>();
		}
		
		if(mCollider != null) {
			mCollider.enabled = false;
		}
		
		if(mRigidBody != null) {
			mRigidBody.Sleep();
		}
		
		// The rotation at Awake becomes the reset value for every Free or Consumed transition.
		mDefaultRotation	= transform.rotation;
	}
	
	
	public virtual void MakeActive() {
		mfCount	= 0.0f;
		if(mCollider != null) {
			mCollider.enabled = true;
		}
		if(mRigidBody != null) {
			mRigidBody.WakeUp();
		}
	}
	
	
	public ePoolObjectState State {
		get { return meState; }
		set {
			// Setting the current state again does nothing, so no transition or event repeats.
			if(meState != value) {
				meState	= value;
				
				switch(meState) {
					case ePoolObjectState.Free:		MakeFree();	break;
					case ePoolObjectState.Active:	MakeActive();	break;
					case ePoolObjectState.Consumed:	MakeConsumed();	break;
				}
	
				if(_StateChangeEvent != null)
	                _StateChangeEvent(meState);
			}
		}
	}
	
	
	public CPoolHandler Handler {
		set { mHandler = value; }
	}
	
	
	public virtual void MakeFree() {
		if(mHandler != null) {
			mHandler.ReleasePoolObject(this);
		}
		
		if(mCollider != null) {
			mCollider.enabled = false;
		}
		if(mRigidBody != null) {
			mRigidBody.Sleep();
		}
		
		transform.rotation	= mDefaultRotation;
	}
	
	
	public virtual void MakeConsumed() {
		if(mHandler != null) {
			// The holding area is a world position unless _LocalHoldingArea is set, in which case
			// it is a local one.
			if(mHandler._LocalHoldingArea == false) {
				transform.position	= mHandler._OffScreenHoldingArea;
			}else {
				transform.localPosition	= mHandler._OffScreenHoldingArea;
			}
		}
			
		if(mCollider != null) {
			mCollider.enabled = false;
		}
		if(mRigidBody != null) {
			mRigidBody.Sleep();
		}
			
		transform.rotation	= mDefaultRotation;
	}
}

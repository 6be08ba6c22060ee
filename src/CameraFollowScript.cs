/*
 * Each physics step, moves the camera to follow a target at the offset measured in Start, with one
 * rule for running and another for fly mode. It then eases the rotation toward the target or back
 * to the starting rotation.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour {
	public Transform	_Target;
	public float 		_GroundClearance = 7.2f;
	public float		_PositioningSpeed = 10.0f;
	public float		_LookAtSpeed = 10.0f;
	public Transform	_RayCastOrigin;
	public Vector3		_LookOffset;
	
	Quaternion 			mOriginalRotation;
	RaycastHit			mRayHit;
	Transform 			mTransform;
	Vector3 			mOffset;
	Vector3				mDefaultPosition;
	Vector3				tTargetPos = new Vector3(0, 0, 0);
	Vector3				tTargetLookPos = new Vector3(0, 0, 0);
	float				mfClearanceHeight;

	static float		mfScreenRatio;
	static bool			mbInitialized = false;
	// Use this for initialization
	void Start () {
		mTransform 			= transform;
		// The offset is taken once, so the camera's scene placement relative to _Target sets the
		// framing, and _Target must be assigned by Start.
		mOffset 			= transform.position - _Target.position;
		mDefaultPosition	= mTransform.position;
		mOriginalRotation 	= mTransform.rotation;
	}
	
	void FixedUpdate () {
		float 	tDT = Time.deltaTime;
		bool 	tbFlyMode = GamePlayVariables._PlayerFlyMode;

		tTargetPos = tTargetLookPos = _Target.position;
		tTargetPos.Set(tTargetPos.x + mOffset.x, tTargetPos.y + mOffset.y, tTargetPos.z + mOffset.z);
		if(!tbFlyMode) {
			// On the ground the camera keeps its starting height, while in fly mode it sits one
			// unit further back instead.
			tTargetPos.y = mDefaultPosition.y;
		}
		else {
			tTargetPos.z -= 1.0f;
		}
		// Halving x makes the camera follow half the sideways motion: a target at x 4 with offset
		// 0 gives an aim of 2.
		tTargetPos.x *= 0.5f; 

		Vector3 tPos 	= mTransform.position;
		Vector3 tDist	= tTargetPos - tPos;

		Vector3 tNewPos 	= tPos;
		
		if(!tbFlyMode) {
			tNewPos.z 			= tTargetPos.z;
			tNewPos.x 			+= tDist.x * tDT * _PositioningSpeed;
			tNewPos.y 			= tTargetPos.y;
		}
		else {
			tNewPos.x 			+= tDist.x * tDT * _PositioningSpeed;
			tNewPos.y 			+= tDist.y * tDT * 10.0f;
			tNewPos.z 			+= tDist.z * tDT * 10.0f;
		}
	
		transform.position	= tNewPos;

		if(GamePlayVariables._CamLookAtPlayer) {
			Quaternion tLookRotation;
			Vector3 tLookPostion = tTargetLookPos - mTransform.position;
			tLookRotation = Quaternion.LookRotation(tLookPostion);
			// Using deltaTime as the slerp fraction covers a small share of the remaining angle
			// each step, so the turn eases instead of snapping.
			transform.rotation = Quaternion.Slerp(mTransform.rotation, tLookRotation, tDT); 
		}
		else {
			transform.rotation = Quaternion.Slerp(mTransform.rotation, mOriginalRotation, tDT);
		}
	}
}

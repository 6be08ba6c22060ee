/*
 * Path of points stored as offsets from this object's position; lookups add the current position
 * to give world points.
 */
using UnityEngine; 
using System.Collections.Generic;

public class WayPoints : MonoBehaviour {
	
	public							string				_PathName;
	public List<Vector3>			_WayPointArr;
	public int						_WayPointCount;
	
	[Range(1, 20)]
	public int						_SmoothAmount;
	
	private Transform	mTransform;
	
	
	/// <summary>
	/// By default a new path has two points at the origin and the full smoothing amount.
	/// </summary>
	public WayPoints () {
		_PathName	= "Path1";
		_WayPointArr	= new List<Vector3>();
		_WayPointArr.Add(Vector3.zero);
		_WayPointArr.Add(Vector3.zero);
		_SmoothAmount	= 20;
	}
	
	
	void Awake () {
		mTransform	= transform;
	}
	
	
	public Vector3 GetWayPointAtIndex ( int pIndex ) {
		return _WayPointArr[pIndex] + transform.position;
	}
	
	
	public int GetNearestWayPointIndexTo( Vector3 tPos ) {
		int lIndex	= 0;
		// Returns 0 for an empty list or when every point is at least 1,000,000 units away.
		float	lfMinDist	= 1000000;
		float lfDist	= 0.0f;
		
		for(int i=0; i<_WayPointArr.Count; i++) {
			lfDist	= Vector3.Distance(tPos, _WayPointArr[i] + transform.position);
			if(lfDist < lfMinDist) {
				lIndex		= i;
				lfMinDist		= lfDist;
			}
		}
		return lIndex;	
	}
}

/*
 * Picks at random among the paths tagged with the requested difficulty, returning null if none
 * match.
 */
using UnityEngine;
using System.Collections;

public class WayPointSystem : MonoBehaviour {

	public WayPointData[]		_WayPointData;
	
	
	public WayPoints GetWayPointsForDifficulty ( int pDifficulty ) {
		
		ArrayList lList	= new ArrayList();
		for(int i=0; i<_WayPointData.Length; i++) {
			if(_WayPointData[i]._Difficulty == pDifficulty) {
				lList.Add(_WayPointData[i]._WayPoints);
			}					
		}
		
		WayPoints lPath	= null;
		if(lList.Count > 0) {
			// Random.Range with int arguments excludes the upper bound, so every index drawn is
			// valid.
			lPath	= lList[Random.Range(0, lList.Count)] as WayPoints;
		}
		
		return lPath;
	}
}

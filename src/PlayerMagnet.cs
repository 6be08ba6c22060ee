/*
 * Pulls coins toward this object for a limited time. BeginWith sets the duration and strength, and
 * trigger events collect coins that enter while active. Update moves each listed coin toward the
 * magnet and counts down until the list is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerMagnet : MonoBehaviour
{
	public float mfCount = 1f;
	
	bool mbActive;
	
	float mfStrength = 1f;
	
	List<Transform> _CollectableList = new List<Transform>();
	Vector3 tNormal = new Vector3(0f, 0f, 0f);
	
	public void BeginWith(float pDuration, float pfStrength)
	{
		mfCount = pDuration;
		
		mfStrength = pfStrength;
		
		mbActive = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Coin" && mbActive)
		{
			_CollectableList.Add(other.transform);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Coin" && mbActive && _CollectableList.Contains(other.transform))
		{
			_CollectableList.Remove(other.transform);
		}
	}
	
	void Update()
	{
		Vector3 tToPosition = transform.position;
		
		foreach(Transform tFromObject in _CollectableList)
		{
			Vector3 tFromPosition = tFromObject.position;
				
			Vector3 tDelta = tToPosition - tFromPosition;
			
			// The direction is normalized before z is dropped, so coins move only in X and Y, at
			// up to mfStrength units per second.
			tNormal = Vector3.Normalize(tDelta);
			tNormal.z = 0f;
			
			tDelta = mfStrength * Time.deltaTime * tNormal;
			
			tFromObject.Translate(tDelta, Space.World);
		}
		
		if(mbActive && mfCount > 0f)
		{
			mfCount -= Time.deltaTime;
			
			if(mfCount <= 0f)
			{
				mbActive = false;
				OnMagnetComplete();
			}
		}
	}
	
	void OnMagnetComplete()
	{
		_CollectableList.Clear();
	}
}

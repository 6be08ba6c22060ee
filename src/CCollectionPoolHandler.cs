/*
 * Pool that creates one instance per prefab in _PoolObjectPrefabs and registers itself with
 * CPoolHandlerManager under its GameObject name. It hands out a random free object only while none
 * is checked out. Released objects go back to the free list and the holding area; unlike the base
 * class, it ignores _UsePool and never grows or shrinks.
 */
using UnityEngine;

public class CCollectionPoolHandler : CPoolHandler 
{
	public GameObject[] _PoolObjectPrefabs = null;

	private int mIndex = 0;

  void Start()
	{
	  LoadPool();
	}
	
	protected override void LoadPool() 
	{
		miInitialCapacity = _PoolCapacity;

		CPoolHandlerManager.Instance.AddPoolHandler(gameObject.name, this);

		// Creates exactly one instance per prefab whatever _PoolCapacity is, yet
		// _PercentageAvailable still divides by _PoolCapacity.
		for (int i = 0; i < _PoolObjectPrefabs.Length; i++)
		{
			AddNewObject();
		}
	}
	
	protected override CPoolObject AddNewObject()
	{
		// mIndex wraps around the prefab array, so successive calls cycle through prefabs 0, 1, 2,
		// 0, and so on.
		mIndex %= _PoolObjectPrefabs.Length;

		GameObject tObject = GameObject.Instantiate(_PoolObjectPrefabs[mIndex], 
		                                            _OffScreenHoldingArea, 
		                                            _PoolObjectPrefabs[mIndex].transform.rotation) as GameObject;
		
		tObject.name = _PoolPrefix + "_" + miMaxPoolObject;
		
		tObject.transform.parent = transform;
		
		if(!_LocalHoldingArea)
		{
			tObject.transform.position = _OffScreenHoldingArea;
		}
		else
		{
			tObject.transform.localPosition = _OffScreenHoldingArea;
		}
		
		miMaxPoolObject++;

		CPoolObject tObjectPool = tObject.GetComponent((typeof(CPoolObject))) as CPoolObject;
		tObjectPool._PoolIndex = miMaxPoolObject;
		tObjectPool.Handler = this;
		mFreePoolObjectList.Add(tObjectPool);
		
		mIndex++;
		
		return tObjectPool;
	}
	
	public override CPoolObject GetPooledObject()
	{
		CPoolObject tPoolObject = null;

		// Returns null whenever any object is still in use, so at most one object from this pool
		// is out at a time.
		if(mUsedPoolObjectList.Count <= 0)
		{
		  if (mFreePoolObjectList.Count > 0)
		  {
			  // Random.Range with int arguments excludes the upper bound, so every free index can
			  // be picked.
			  tPoolObject = mFreePoolObjectList[Random.Range(0, mFreePoolObjectList.Count)];
			  mUsedPoolObjectList.Add(tPoolObject);
			  mFreePoolObjectList.Remove(tPoolObject);
			  tPoolObject.State = ePoolObjectState.InActive;
			  _PercentageAvailable = ((float)mFreePoolObjectList.Count) / ((float)_PoolCapacity);
		  }
    }
		return tPoolObject;
	}

	public override void ReleasePoolObject (CPoolObject pObject)
	{
		mFreePoolObjectList.Add(pObject);
		mUsedPoolObjectList.Remove(pObject);
		if(!_LocalHoldingArea)
		{
			pObject.transform.position = _OffScreenHoldingArea;
		}
		else
		{
			pObject.transform.localPosition = _OffScreenHoldingArea;
		}
		_PercentageAvailable = ((float)mFreePoolObjectList.Count) / ((float)_PoolCapacity);
	}
  
  void OnDestroy()
  {
    mUsedPoolObjectList.Clear();
    mFreePoolObjectList.Clear();
  }
}

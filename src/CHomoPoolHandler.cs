/*
 * Pool of identical copies of one prefab. It registers with CPoolHandlerManager, then creates
 * _PoolCapacity instances parked in the holding area, and leaves checkout and release to the base
 * class.
 */
using UnityEngine;

public class CHomoPoolHandler : CPoolHandler 
{
	public GameObject _PoolObjectPrefab = null;

	void Start()
	{
	  LoadPool();
	}
	
	protected override void LoadPool()
	{
		miInitialCapacity = _PoolCapacity;

    CPoolHandlerManager.Instance.AddPoolHandler(gameObject.name, this);

		// Registration happens before this check, so a prefab without a CPoolObject leaves a
		// registered pool with no objects in it.
		CPoolObject tObjScr = _PoolObjectPrefab.GetComponent((typeof(CPoolObject))) as CPoolObject;
		if(tObjScr == null)
		{
			Debug.Log("PoolObject is not supported: " + gameObject.name);
			return;
		}

		for(int i = 0; i < _PoolCapacity; ++i)
		{
			AddNewObject();
		}
	}

	protected override CPoolObject AddNewObject()
	{
		GameObject tObject = GameObject.Instantiate(_PoolObjectPrefab, 
		                                            _OffScreenHoldingArea, 
		                                            _PoolObjectPrefab.transform.rotation) as GameObject;
		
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
		// _PoolIndex is 1-based and equals miMaxPoolObject for the newest object, which the base
		// class uses to pick the instance it destroys when contracting.
		tObjectPool._PoolIndex = miMaxPoolObject;
		tObjectPool.Handler = this;
		mFreePoolObjectList.Add(tObjectPool);
		
		return tObjectPool;
	}
}

/*
 * Pool that fills itself with _PoolCapacity instances drawn round-robin from several prefabs.
 * Checkout, release, growth and shrinking are left to the base class.
 */
using UnityEngine;

public class CHetroPoolHandler : CPoolHandler 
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

		for(int i = 0; i < _PoolCapacity; ++i)
		{
			AddNewObject();
		}
	}

	protected override CPoolObject AddNewObject()
	{
		// Wrapping mIndex spreads instances evenly; with 3 prefabs and capacity 10 the counts are
		// 4, 3, 3. Objects added on expansion continue the same cycle.
		mIndex %= _PoolObjectPrefabs.Length;

		GameObject tObject = GameObject.Instantiate(_PoolObjectPrefabs[mIndex], _OffScreenHoldingArea, _PoolObjectPrefabs[mIndex].transform.rotation) as GameObject;
		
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
		// contraction check compares against.
		tObjectPool._PoolIndex = miMaxPoolObject;
		tObjectPool.Handler = this;
		mFreePoolObjectList.Add(tObjectPool);
		
		mIndex++;
		
		return tObjectPool;
	}

  void OnDestroy()
  {
    mUsedPoolObjectList.Clear();
    mFreePoolObjectList.Clear();
  }
}

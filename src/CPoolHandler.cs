/*
 * Base object pool whose objects move between a free list and a used list. GetPooledObject takes
 * the first free object, or adds one when _ExpandIfRequired is set. ReleasePoolObject returns the
 * object or destroys it and parks it at the holding area. After each change, _PercentageAvailable
 * is free count over _PoolCapacity; subclasses supply LoadPool and AddNewObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPoolHandler : MonoBehaviour {
	
	public bool _LocalHoldingArea = false;
	public bool _ExpandIfRequired = false;
	public bool _ContractIfRequired = false;
	
	public Vector3 _OffScreenHoldingArea = new Vector3(0.0f, 0.0f, 0.0f);
	
	

	public int _PoolCapacity = 10;
	public string _PoolPrefix = "Lst";

	/// <summary>
	/// Size at load time; free objects beyond this count are treated as excess when contracting.
	/// </summary>
	protected int miInitialCapacity = 0;
  protected int miIsExcessCount = 0;
	protected int miMaxPoolObject = 0;

	public float _PercentageAvailable = 1.0f;

	protected List<CPoolObject> mFreePoolObjectList = new List<CPoolObject>();
	protected List<CPoolObject> mUsedPoolObjectList = new List<CPoolObject>();

  public bool _UsePool = true;

	protected virtual void LoadPool () 
	{
	}
	
	public virtual CPoolObject GetPooledObject()
	{
		CPoolObject tPoolObject = null;
		
		if(mFreePoolObjectList.Count > 0)
		{
		  tPoolObject = mFreePoolObjectList[0];
		  mUsedPoolObjectList.Add(tPoolObject);
		  mFreePoolObjectList.Remove(tPoolObject);
		  tPoolObject.State = ePoolObjectState.InActive;
		  _PercentageAvailable = ((float)mFreePoolObjectList.Count) / ((float)_PoolCapacity);
		}
		else
		{
		  if(_ExpandIfRequired)
		  {
			  // AddNewObject puts the new object on the free list, so it is removed from there
			  // again before being marked in use.
			  tPoolObject = AddNewObject();
			  _PoolCapacity++;
			  mUsedPoolObjectList.Add(tPoolObject);
			  mFreePoolObjectList.Remove(tPoolObject);
			  tPoolObject.State = ePoolObjectState.InActive;
		  }
		  _PercentageAvailable = ((float)mFreePoolObjectList.Count) / ((float)_PoolCapacity);
		}
		return tPoolObject;
	}
	
	public virtual void ReleasePoolObject(CPoolObject pObject)
	{
    mUsedPoolObjectList.Remove(pObject);
    if(_UsePool)
    {
		  mFreePoolObjectList.Add(pObject);
    }
    else
    {
      Destroy(pObject.gameObject);
    }
    
		if(!_LocalHoldingArea)
		{
			pObject.transform.position = _OffScreenHoldingArea;
		}
		else
		{
			pObject.transform.localPosition = _OffScreenHoldingArea;
		}
		_PercentageAvailable = ((float)mFreePoolObjectList.Count) / ((float)_PoolCapacity);
    if(_ContractIfRequired)
    {
      // Shrinking needs more than three excess releases; the counter resets when a release finds
      // no excess. It then removes the released object only if it is the newest one; for example,
      // initial 10 grown to 12, object 12 is destroyed and capacity drops to 11.
      if(mFreePoolObjectList.Count > miInitialCapacity)
      {
        miIsExcessCount++;
        if(miIsExcessCount > 3 && pObject._PoolIndex == miMaxPoolObject)
        {
          mFreePoolObjectList.Remove(pObject);
          Destroy(pObject.gameObject);
          miMaxPoolObject--;
          _PoolCapacity--;
          miIsExcessCount = 0;
        }
      }
      else if(miIsExcessCount > 0)
      {
        miIsExcessCount = 0;
      }
    }
	}

	protected virtual CPoolObject AddNewObject()
	{
		return null;
	}
}

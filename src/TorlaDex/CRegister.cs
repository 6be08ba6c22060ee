/*
 * Holds published objects by string key alongside, for each key, a table of waiting observers
 * indexed by waiter id. Publishing a key calls each waiter once and drops that key's list, while
 * asking for an already published key answers at once instead of queuing.
 */
using System.Collections;
using System.Collections.Generic;
namespace TorlaDex
{
public class CRegister
{
    private static CRegister _Instance;
    public static CRegister Instance
    {
        get
        {
            if(_Instance == null)
            {
                _Instance = new CRegister();
            }
            return _Instance;
        }
    }
    private Hashtable mRegister = new Hashtable();
    /// <summary>
    /// Each value is a Hashtable from waiter id to observer, so a given id waits at most once per
    /// key.
    /// </summary>
    private Hashtable mRegisterObserverList = new Hashtable();
    public void AddToRegister(string pKeyString,object pValueObject)
    {
        // Add throws on a duplicate key, so a key must be removed before it is published again;
        // notifying only after storing lets the callbacks read the value.
        mRegister.Add(pKeyString,pValueObject);
        NotifyObserversOfEntry(pKeyString);
    }
    public void NotifyObserversOfEntry(string pKeyString)
    {
        if(mRegisterObserverList.Contains(pKeyString))
        {
            Hashtable lObservers = (Hashtable)mRegisterObserverList[pKeyString];
            foreach(object lObserver in lObservers.Values)
            {
                CRegisterObserverInterface lObsInt = (CRegisterObserverInterface)lObserver;
                lObsInt.ObjectDidRegister(pKeyString,mRegister[pKeyString]);
            }
            // Dropping the whole list makes each waiter fire once, so a later publish of the same
            // key calls none of them.
            mRegisterObserverList.Remove(pKeyString);
        }
    }
    public void GetFromRegisterWhenAvailable(string pKeyString,CRegisterObserverInterface pRegObs,string pRegObsId)
    {
        if(mRegister.Contains(pKeyString))
        {
            pRegObs.ObjectDidRegister(pKeyString,mRegister[pKeyString]);
        }
        else
        {
            if(mRegisterObserverList.Contains(pKeyString))
            {
                Hashtable lObservers = (Hashtable)mRegisterObserverList[pKeyString];
                // Throws if this waiter id already waits on the key.
                lObservers.Add(pRegObsId,pRegObs);
            }
            else
            {
                Hashtable lObservers = new Hashtable();
                lObservers.Add(pRegObsId,pRegObs);
                mRegisterObserverList.Add(pKeyString,lObservers);
            }
        }
    }
    public void RemoveObserverFromWaitingLists(CRegisterObserverInterface pRegObs)
    {
        // Emptied lists stay under their keys.
        foreach(object lObservers in mRegisterObserverList.Values)
        {
            // Ids are gathered first because removing from a Hashtable while enumerating its keys
            // throws.
            List<string> lRemKeys = new List<string>();
            Hashtable lHashTab = (Hashtable)lObservers;
            foreach(object lId in lHashTab.Keys)
            {
                CRegisterObserverInterface lObs = (CRegisterObserverInterface)lHashTab[lId];
                
                if(lObs == pRegObs)
                {
                    lRemKeys.Add((string)lId);
                }
            }
            foreach(string key in lRemKeys)
            {
                lHashTab.Remove(key);
            }
        }
    }
    public void RemoveFromRegister(string pKeyString)
    {
        if(mRegister.Contains(pKeyString))
        {
            mRegister.Remove(pKeyString);
        }
    }
    public void ClearRegister()
    {
        mRegister.Clear();
        mRegisterObserverList.Clear();
    }
}
}

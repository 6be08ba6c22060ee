/*
 * The base of a screen built of GUIItems and loaded by a ScreenManager. BeginEntry hands the
 * manager to every GUIItem below it and animates them to their entry state; IsAnimating holds
 * until every started animation has ended, then the callback runs (at once when none started).
 * Items reach the manager through OnSelectedEvent. Subclasses have their own Awake, OnEnable and
 * Close, so nothing here relies on an Awake of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIItemsManager : MonoBehaviour
{
	public ScreenManager _ScreenManager;

	protected bool mbAnimating = false;

	private int miAnimationsRunning;
	private System.Action mOnEntryComplete;

	public bool IsAnimating
	{
		get
		{
			return mbAnimating;
		}
	}

	#region 函數
	public void BeginEntry()
	{
		BeginEntry(null);
	}

	public void BeginEntry(System.Action pOnComplete)
	{
		mbAnimating = true;
		mOnEntryComplete = pOnComplete;

		List<GUIItem> tTopItems = new List<GUIItem>();
		List<GUIItem> tAllItems = new List<GUIItem>();
		CollectItems(transform, tTopItems, tAllItems);
		for(int i=0; i<tAllItems.Count; i++)
		{
			tAllItems[i].SetGUIItemManager(this);
		}

		// Each started animation calls back once; none of them can end before this loop does.
		miAnimationsRunning = 0;
		for(int i=0; i<tTopItems.Count; i++)
		{
			miAnimationsRunning += tTopItems[i].AnimateToState(eAnimatedStateType.Entry, OnItemAnimationComplete, false);
		}
		if(miAnimationsRunning <= 0)
		{
			OnEntryComplete();
		}
	}

	public void SetEnable(bool pEnable)
	{
		List<GUIItem> tTopItems = new List<GUIItem>();
		CollectItems(transform, tTopItems, new List<GUIItem>());
		for(int i=0; i<tTopItems.Count; i++)
		{
			tTopItems[i].SetEnable(pEnable);
		}
	}

	public virtual void OnBackButtonPressed()
	{
	}

	public virtual void OnSelectedEvent(GUIItem pObject)
	{
	}

	/// <summary>
	/// Gathers the GUIItems below pParent into pAll. Those not on a direct child of a GUIItemPanel
	/// also go into pTop: a panel passes enabling and animation to its direct children itself.
	/// </summary>
	public static void CollectItems(Transform pParent, List<GUIItem> pTop, List<GUIItem> pAll)
	{
		bool tbPanel = pParent.GetComponent<GUIItemPanel>() != null;
		for(int i=0; i<pParent.childCount; i++)
		{
			Transform tChild = pParent.GetChild(i);
			GUIItem tItem = tChild.GetComponent<GUIItem>();
			if(tItem != null)
			{
				pAll.Add(tItem);
				if(!tbPanel)
				{
					pTop.Add(tItem);
				}
			}
			CollectItems(tChild, pTop, pAll);
		}
	}

	void OnItemAnimationComplete()
	{
		miAnimationsRunning--;
		if(miAnimationsRunning == 0)
		{
			OnEntryComplete();
		}
	}

	void OnEntryComplete()
	{
		mbAnimating = false;
		if(mOnEntryComplete != null)
		{
			System.Action tAction = mOnEntryComplete;
			mOnEntryComplete = null;
			tAction();
		}
	}
	#endregion
}

/*
 * The base of a screen of a myScreenManager. Enabling plays the entry: the GUIItems below the
 * screen animate to their Entry state, then the screen is Settled and takes taps. Close plays the
 * exit (their Exit state) and then deactivates the screen, as myScreenManager.LoadScreen expects.
 * Either ends at once when no item has a state to animate. The scene wires each Button to call
 * OnSelectedEvent with its own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemsManager : MonoBehaviour
{
	public myScreenManager _ScreenManager;

	private eUI_ITEMS_MANAGER_STATE meState = eUI_ITEMS_MANAGER_STATE.InActive;
	private eAnimatedStateType meAnimatingTo;
	private int miAnimationsRunning;

	public eUI_ITEMS_MANAGER_STATE State
	{
		get
		{
			return meState;
		}
	}

	#region 原生函數
	public virtual void OnEnable()
	{
		meState = eUI_ITEMS_MANAGER_STATE.Animating;
		meAnimatingTo = eAnimatedStateType.Entry;
		DisableUIInteractions();
		StartCoroutine(PlayEntry());
	}

	public virtual void OnDisable()
	{
		meState = eUI_ITEMS_MANAGER_STATE.InActive;
	}
	#endregion

	#region 函數
	public virtual void Close()
	{
		meState = eUI_ITEMS_MANAGER_STATE.Animating;
		meAnimatingTo = eAnimatedStateType.Exit;
		DisableUIInteractions();
		AnimateItems();
	}

	public virtual void EnableUIInteractions()
	{
		CanvasGroup tCanvasGroup = GetComponent<CanvasGroup>();
		if(tCanvasGroup != null)
		{
			tCanvasGroup.interactable = true;
		}
	}

	public virtual void DisableUIInteractions()
	{
		CanvasGroup tCanvasGroup = GetComponent<CanvasGroup>();
		if(tCanvasGroup != null)
		{
			tCanvasGroup.interactable = false;
		}
	}

	public virtual void OnBackButtonPressed()
	{
	}

	public virtual void OnSelectedEvent(GameObject pObject)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
		meState = eUI_ITEMS_MANAGER_STATE.Settled;
		EnableUIInteractions();
	}

	public virtual void OnExitAnimationCompleted()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Waits one frame, so the items of a screen enabled for the first time have woken, then
	/// plays the entry unless a Close came first.
	/// </summary>
	IEnumerator PlayEntry()
	{
		yield return null;
		if(meAnimatingTo == eAnimatedStateType.Entry)
		{
			AnimateItems();
		}
	}

	void AnimateItems()
	{
		List<GUIItem> tTopItems = new List<GUIItem>();
		GUIItemsManager.CollectItems(transform, tTopItems, new List<GUIItem>());
		miAnimationsRunning = 0;
		for(int i=0; i<tTopItems.Count; i++)
		{
			miAnimationsRunning += tTopItems[i].AnimateToState(meAnimatingTo, OnItemAnimationComplete, false);
		}
		if(miAnimationsRunning <= 0)
		{
			OnAnimationsComplete();
		}
	}

	void OnItemAnimationComplete()
	{
		miAnimationsRunning--;
		if(miAnimationsRunning == 0)
		{
			OnAnimationsComplete();
		}
	}

	void OnAnimationsComplete()
	{
		if(meAnimatingTo == eAnimatedStateType.Entry)
		{
			OnEntryAnimationCompleted();
		}
		else
		{
			OnExitAnimationCompleted();
		}
	}
	#endregion
}

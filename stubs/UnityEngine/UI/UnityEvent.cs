// Stand-in for UnityEngine.Events' UnityEvent: listeners added in code (a copy made by Instantiate starts with none).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[System.Serializable]
	public class UnityEvent
	{
		/// <summary>
		/// Only listeners added in code exist here, while Unity also calls persistent ones set in
		/// the Inspector.
		/// </summary>
		[System.NonSerialized] List<UnityAction> mListeners = new List<UnityAction>();
		public void AddListener(UnityAction pCall) { mListeners.Add(pCall); }
		public void Invoke()
		{
			foreach(UnityAction a in mListeners.ToArray()) a();
		}
	}

	[System.Serializable]
	public class UnityEvent<T0>
	{
		[System.NonSerialized] List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> pCall) { mListeners.Add(pCall); }
		public void Invoke(T0 pArg)
		{
			foreach(UnityAction<T0> a in mListeners.ToArray()) a(pArg);
		}
	}
}

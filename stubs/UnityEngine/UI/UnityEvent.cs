// Stand-in for UnityEngine.Events' UnityEvent: listeners added in code, plus calls wired by the scene (a target
// object, a method name and an optional object argument) that are kept as serialized data, so that a copy made by
// Instantiate keeps them, pointing at the copied tree, as the engine does.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[System.Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public Object argument;

		// A method of that name with no parameter, or with one taking the argument (if set) or the event's value.
		public void Invoke(object[] pEventArgs)
		{
			if(target == null) return;
			const BindingFlags kFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for(System.Type t = target.GetType(); t != null; t = t.BaseType)
			{
				foreach(MethodInfo m in t.GetMethods(kFlags | BindingFlags.DeclaredOnly))
				{
					if(m.Name != methodName) continue;
					ParameterInfo[] p = m.GetParameters();
					if(p.Length == 0 && argument == null) { m.Invoke(target, null); return; }
					if(p.Length == 1 && argument != null && p[0].ParameterType.IsInstanceOfType(argument)) { m.Invoke(target, new object[] { argument }); return; }
					if(p.Length == 1 && argument == null && pEventArgs.Length == 1 && p[0].ParameterType.IsInstanceOfType(pEventArgs[0])) { m.Invoke(target, pEventArgs); return; }
				}
			}
		}
	}

	public abstract class UnityEventBase
	{
		[SerializeField] List<PersistentCall> mPersistentCalls = new List<PersistentCall>();

		// Host-only: a call wired as the scene would wire it in the editor.
		public void AddPersistentListener(Object pTarget, string pMethodName, Object pArgument = null)
		{
			mPersistentCalls.Add(new PersistentCall { target = pTarget, methodName = pMethodName, argument = pArgument });
		}

		protected void InvokePersistent(params object[] pEventArgs)
		{
			foreach(PersistentCall c in mPersistentCalls.ToArray()) c.Invoke(pEventArgs);
		}
	}

	[System.Serializable]
	public class UnityEvent : UnityEventBase
	{
		[System.NonSerialized] List<UnityAction> mListeners = new List<UnityAction>();
		public void AddListener(UnityAction pCall) { mListeners.Add(pCall); }
		public void RemoveListener(UnityAction pCall) { mListeners.Remove(pCall); }
		public void RemoveAllListeners() { mListeners.Clear(); }
		public void Invoke()
		{
			InvokePersistent();
			foreach(UnityAction a in mListeners.ToArray()) a();
		}
	}

	[System.Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[System.NonSerialized] List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> pCall) { mListeners.Add(pCall); }
		public void RemoveListener(UnityAction<T0> pCall) { mListeners.Remove(pCall); }
		public void RemoveAllListeners() { mListeners.Clear(); }
		public void Invoke(T0 pArg)
		{
			InvokePersistent(pArg);
			foreach(UnityAction<T0> a in mListeners.ToArray()) a(pArg);
		}
	}
}

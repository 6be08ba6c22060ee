// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: the owner object, component lookups, messages,
// enabled (OnEnable/OnDisable through the Engine), coroutines and Invoke (run by the Engine's frame loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject => mGameObject;
		public Transform transform => mGameObject.mTransform;
		/// <summary>
		/// Any tag text is stored and compared here as plain strings, while Unity reports an error
		/// for a tag that is not defined in the project's tag list.
		/// </summary>
		public string tag { get => mGameObject.mTag; set => mGameObject.mTag = value; }
		public bool CompareTag(string pTag) => mGameObject.mTag == pTag;

		public T GetComponent<T>() => mGameObject.GetComponent<T>();
		public Component GetComponent(Type pType) => mGameObject.GetComponent(pType);
		public T[] GetComponents<T>() => mGameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => mGameObject.GetComponentInChildren<T>();

		public void SendMessage(string pName) => mGameObject.SendMessage(pName);
		public void SendMessage(string pName, object pValue) => mGameObject.SendMessage(pName, pValue);
		public void SendMessage(string pName, SendMessageOptions pOptions) => mGameObject.SendMessage(pName, pOptions);
		public void SendMessage(string pName, object pValue, SendMessageOptions pOptions) => mGameObject.SendMessage(pName, pValue, pOptions);
		public void BroadcastMessage(string pName) => mGameObject.BroadcastMessage(pName);
		public void BroadcastMessage(string pName, object pValue) => mGameObject.BroadcastMessage(pName, pValue);
		public void BroadcastMessage(string pName, SendMessageOptions pOptions) => mGameObject.BroadcastMessage(pName, pOptions);
		public void BroadcastMessage(string pName, object pValue, SendMessageOptions pOptions) => mGameObject.BroadcastMessage(pName, pValue, pOptions);
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		internal bool mAwoken, mOnEnabled, mStarted, mStartQueued, mPending;

		public bool enabled
		{
			get => mEnabled;
			set { if(mEnabled == value) return; mEnabled = value; Engine.Touch(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> mCoroutines;

		public Coroutine StartCoroutine(IEnumerator pRoutine) => Engine.StartCoroutine(this, pRoutine, null);

		// The method of that name (any visibility, no parameter) gives the routine; StopCoroutine(name) stops it.
		public Coroutine StartCoroutine(string pMethodName)
		{
			foreach(MethodInfo m in Engine.Methods(GetType(), pMethodName))
			{
				if(m.GetParameters().Length != 0 || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
				IEnumerator tRoutine = (IEnumerator)Engine.Run(m, this, null);
				return tRoutine == null ? null : Engine.StartCoroutine(this, tRoutine, pMethodName);
			}
			Debug.Log("Coroutine '" + pMethodName + "' couldn't be started!");
			return null;
		}

		public void StopCoroutine(string pMethodName) => Engine.StopCoroutines(this, pMethodName);

		public void Invoke(string pMethodName, float pTime) => Engine.AddInvoke(this, pMethodName, pTime);
	}
}

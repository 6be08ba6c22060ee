// Stand-in for UnityEngine.GameObject: name, tag, active state, its components (the Transform first), Find and
// SendMessage/BroadcastMessage. Objects made while Engine.CreatingAssets is set are prefab assets: they run nothing
// and are not found; only their Instantiate copies are live.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal string mTag = "Untagged";
		internal bool mActiveSelf = true, mActiveInHierarchy = true, mAsset, mKeep;
		internal readonly List<Component> mComponents = new List<Component>();
		internal Transform mTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string pName) : this(pName, typeof(Transform)) { }
		internal GameObject(string pName, Type pTransformType)
		{
			mName = pName;
			mAsset = Engine.CreatingAssets;
			mTransform = (Transform)Activator.CreateInstance(pTransformType, true);
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Engine.Register(this);
		}

		public Transform transform => mTransform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is stored as the tag here; Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get => mTag; set => mTag = value; }
		public bool CompareTag(string pTag) => mTag == pTag;
		public bool activeSelf => mActiveSelf;
		public bool activeInHierarchy => mActiveInHierarchy;

		public void SetActive(bool pValue)
		{
			if(mActiveSelf == pValue) return;
			mActiveSelf = pValue;
			Engine.Refresh(this);
		}

		public static GameObject Find(string pName) => Engine.Find(pName);

		#region Components
		public T GetComponent<T>()
		{
			foreach(Component c in mComponents) if(c is T t) return t;
			return default;
		}

		public Component GetComponent(Type pType)
		{
			foreach(Component c in mComponents) if(pType.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var tList = new List<T>();
			foreach(Component c in mComponents) if(c is T t) tList.Add(t);
			return tList.ToArray();
		}

		// Depth first, this object first; only active objects are searched.
		public T GetComponentInChildren<T>()
		{
			if(!mActiveInHierarchy) return default;
			T t = GetComponent<T>();
			if(t != null) return t;
			foreach(Transform c in mTransform.mChildren)
			{
				t = c.mGameObject.GetComponentInChildren<T>();
				if(t != null) return t;
			}
			return default;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponentInternal(typeof(T), true);
		public Component AddComponent(Type pType) => AddComponentInternal(pType, true);

		internal Component AddComponentInternal(Type pType, bool pEnabled)
		{
			if(typeof(Transform).IsAssignableFrom(pType))
			{
				if(pType == typeof(RectTransform) && !(mTransform is RectTransform)) ReplaceTransform(new RectTransform());
				return mTransform;
			}
			var c = (Component)Activator.CreateInstance(pType, true);
			c.mGameObject = this;
			if(c is Behaviour b) b.mEnabled = pEnabled;
			mComponents.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		// A RectTransform takes the place of the plain Transform, with its values, parent and children.
		void ReplaceTransform(Transform pNew)
		{
			Transform tOld = mTransform;
			pNew.mGameObject = this;
			pNew.mLocalPosition = tOld.mLocalPosition;
			pNew.mLocalRotation = tOld.mLocalRotation;
			pNew.mLocalScale = tOld.mLocalScale;
			pNew.mParent = tOld.mParent;
			if(!(tOld.mParent is null)) tOld.mParent.mChildren[tOld.mParent.mChildren.IndexOf(tOld)] = pNew;
			pNew.mChildren.AddRange(tOld.mChildren);
			foreach(Transform c in pNew.mChildren) c.mParent = pNew;
			mComponents[0] = pNew;
			mTransform = pNew;
			tOld.mDestroyed = true;
		}
		#endregion

		#region Messages
		public void SendMessage(string pName) => Engine.Send(this, pName, false, null, SendMessageOptions.RequireReceiver, false);
		public void SendMessage(string pName, object pValue) => Engine.Send(this, pName, true, pValue, SendMessageOptions.RequireReceiver, false);
		public void SendMessage(string pName, SendMessageOptions pOptions) => Engine.Send(this, pName, false, null, pOptions, false);
		public void SendMessage(string pName, object pValue, SendMessageOptions pOptions) => Engine.Send(this, pName, true, pValue, pOptions, false);
		public void BroadcastMessage(string pName) => Engine.Send(this, pName, false, null, SendMessageOptions.RequireReceiver, true);
		public void BroadcastMessage(string pName, object pValue) => Engine.Send(this, pName, true, pValue, SendMessageOptions.RequireReceiver, true);
		public void BroadcastMessage(string pName, SendMessageOptions pOptions) => Engine.Send(this, pName, false, null, pOptions, true);
		public void BroadcastMessage(string pName, object pValue, SendMessageOptions pOptions) => Engine.Send(this, pName, true, pValue, pOptions, true);
		#endregion
	}
}

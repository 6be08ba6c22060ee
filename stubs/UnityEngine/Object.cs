// Stand-in for UnityEngine.Object: name, identity, Destroy (done at the end of the frame; a destroyed object then
// equals null and is false as a bool), DontDestroyOnLoad and Instantiate. Instantiate copies by reflection:
// a new GameObject tree with new components (made with their constructors, so unserialized fields keep their
// initializers); serialized fields (public or [SerializeField], not [NonSerialized]; for the stand-in's own types
// every field not [NonSerialized]) are copied, arrays, lists and [Serializable] classes deeply, and references
// to objects inside the copied tree point at the copies. Delegates and other collections are left as constructed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		internal int mId = ++sNextId;
		internal string mName = "";
		internal bool mDestroyed;

		public string name
		{
			get => this is Component c && !(c.mGameObject is null) ? c.mGameObject.mName : mName;
			set { if(this is Component c && !(c.mGameObject is null)) c.mGameObject.mName = value; else mName = value; }
		}

		public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

		internal static bool IsNull(Object o) => o is null || o.mDestroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool tA = IsNull(a), tB = IsNull(b);
			return tA || tB ? tA && tB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object pObject) => Engine.QueueDestroy(pObject);

		public static void DontDestroyOnLoad(Object pObject)
		{
			if(pObject is GameObject g) g.mKeep = true;
			else if(pObject is Component c) c.gameObject.mKeep = true;
		}

		public static T Instantiate<T>(T pOriginal) where T : Object => (T)Clone(pOriginal, false, default, default);
		public static T Instantiate<T>(T pOriginal, Vector3 pPosition, Quaternion pRotation) where T : Object
			=> (T)Clone(pOriginal, true, pPosition, pRotation);

		#region Copy
		static Object Clone(Object pOriginal, bool pPlace, Vector3 pPosition, Quaternion pRotation)
		{
			if(IsNull(pOriginal)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject tRoot = pOriginal as GameObject ?? (pOriginal as Component)?.gameObject;
			if(tRoot is null)
			{
				// Objects outside any GameObject are copied shallowly with MemberwiseClone, so
				// reference fields such as collections are shared with the original; Unity's
				// Instantiate of such an object gives an independent copy.
				Object tPlain = (Object)pOriginal.MemberwiseClone();
				tPlain.mId = ++sNextId;
				tPlain.mDestroyed = false;
				tPlain.mName = pOriginal.mName + "(Clone)";
				return tPlain;
			}
			var tMap = new Dictionary<Object, Object>();
			Engine.BeginDefer();
			try
			{
				Transform tSource = tRoot.transform;
				GameObject tCopy = CopyTree(tRoot, null, tMap);
				foreach(KeyValuePair<Object, Object> kv in tMap)
					if(kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, tMap, 0);
				tCopy.mName = tRoot.mName + "(Clone)";
				Transform t = tCopy.transform;
				t.mLocalPosition = pPlace ? pPosition : tSource.position;
				t.mLocalRotation = pPlace ? pRotation : tSource.rotation;
			}
			finally { Engine.EndDefer(); }
			return tMap[pOriginal];
		}

		static GameObject CopyTree(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap)
		{
			var tCopy = new GameObject(pSource.mName, pSource.transform.GetType());
			pMap[pSource] = tCopy;
			tCopy.mTag = pSource.mTag;
			tCopy.mActiveSelf = pSource.mActiveSelf;
			Transform tFrom = pSource.transform, tTo = tCopy.transform;
			pMap[tFrom] = tTo;
			tTo.mLocalPosition = tFrom.mLocalPosition;
			tTo.mLocalRotation = tFrom.mLocalRotation;
			tTo.mLocalScale = tFrom.mLocalScale;
			if(tFrom is RectTransform r) ((RectTransform)tTo).CopyRect(r);
			if(pParent != null) tTo.SetParent(pParent, false);
			else Engine.Refresh(tCopy);
			foreach(Component c in pSource.mComponents.ToArray())
			{
				if(c is Transform) continue;
				Component n = tCopy.AddComponentInternal(c.GetType(), c is Behaviour b ? b.mEnabled : true);
				pMap[c] = n;
			}
			foreach(Transform tChild in tFrom.mChildren.ToArray()) CopyTree(tChild.gameObject, tTo, pMap);
			return tCopy;
		}

		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

		// The fields a copy takes, from the type and its bases (the stand-in's base classes keep their own state).
		static FieldInfo[] CopiedFields(Type pType)
		{
			if(sFields.TryGetValue(pType, out FieldInfo[] tFields)) return tFields;
			var tList = new List<FieldInfo>();
			Assembly tEngine = typeof(Object).Assembly;
			for(Type t = pType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if(typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					bool tEngineType = t.Assembly == tEngine;
					if(!tEngineType && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
					tList.Add(f);
				}
			}
			tFields = tList.ToArray();
			sFields[pType] = tFields;
			return tFields;
		}

		static void CopyFields(object pFrom, object pTo, Dictionary<Object, Object> pMap, int pDepth)
		{
			foreach(FieldInfo f in CopiedFields(pFrom.GetType()))
			{
				object v = f.GetValue(pFrom);
				if(CopyValue(v, f.FieldType, pMap, pDepth, out object tCopy)) f.SetValue(pTo, tCopy);
			}
		}

		// False when the value is of a kind the engine does not serialize (the copy keeps its own initializer).
		static bool CopyValue(object pValue, Type pType, Dictionary<Object, Object> pMap, int pDepth, out object pCopy)
		{
			pCopy = null;
			if(pDepth > 10) return false;
			if(typeof(Object).IsAssignableFrom(pType))
			{
				Object o = pValue as Object;
				pCopy = !(o is null) && pMap.TryGetValue(o, out Object n) ? n : o;
				return true;
			}
			// Any struct is copied whole here; Unity's serializer skips fields of custom structs
			// that lack [Serializable], so those would keep their initial values.
			if(pType.IsPrimitive || pType.IsEnum || pType == typeof(string) || pType.IsValueType) { pCopy = pValue; return true; }
			if(pType.IsArray)
			{
				if(pType.GetArrayRank() != 1) return false;
				// A null array stays null in the copy, as does a null list below; Unity serializes
				// either as empty, so its copy holds an empty one.
				if(pValue == null) return true;
				Array a = (Array)pValue;
				Type tElement = pType.GetElementType();
				Array c = Array.CreateInstance(tElement, a.Length);
				for(int i = 0; i < a.Length; i++)
					if(CopyValue(a.GetValue(i), tElement, pMap, pDepth + 1, out object e)) c.SetValue(e, i);
				pCopy = c;
				return true;
			}
			if(pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(List<>))
			{
				if(pValue == null) return true;
				Type tElement = pType.GetGenericArguments()[0];
				IList l = (IList)Activator.CreateInstance(pType);
				foreach(object x in (IList)pValue)
					l.Add(CopyValue(x, tElement, pMap, pDepth + 1, out object e) ? e : null);
				pCopy = l;
				return true;
			}
			if(pType.IsInterface || typeof(Delegate).IsAssignableFrom(pType)) return false;
			// The copy uses the value's runtime type and a null value stays null; Unity serializes
			// such a field by its declared type and never as null, giving a base-type or default
			// instance.
			if(pValue == null) return Serialized(pType);
			Type tType = pValue.GetType();
			if(!Serialized(tType)) return false;
			object tNew = tType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(tType, true) : RuntimeHelpers.GetUninitializedObject(tType);
			CopyFields(pValue, tNew, pMap, pDepth + 1);
			pCopy = tNew;
			return true;
		}

		static bool Serialized(Type pType) => pType.IsDefined(typeof(SerializableAttribute), false) && !(pType.Namespace ?? "").StartsWith("System");
		#endregion
	}
}

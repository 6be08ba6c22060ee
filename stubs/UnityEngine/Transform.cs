// Stand-in for UnityEngine's Transform and RectTransform: plain state, no renderer. Local position, rotation and
// scale are kept; world values are worked out through the parents (scale without skew). A RectTransform keeps its
// layout values; its anchored position is its local position (no layout is computed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 mLocalPosition = Vector3.zero;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		#region Hierarchy
		public Transform parent { get => mParent; set => SetParent(value, true); }

		public void SetParent(Transform pParent) => SetParent(pParent, true);

		public void SetParent(Transform pParent, bool pWorldPositionStays)
		{
			if(Object.IsNull(pParent)) pParent = null;
			if(ReferenceEquals(pParent, mParent)) return;
			for(Transform t = pParent; t != null; t = t.mParent) if(ReferenceEquals(t, this)) return;
			Vector3 tPosition = position, tScale = lossyScale;
			Quaternion tRotation = rotation;
			if(!(mParent is null)) mParent.mChildren.Remove(this);
			mParent = pParent;
			if(!(pParent is null)) pParent.mChildren.Add(this);
			if(pWorldPositionStays)
			{
				position = tPosition;
				rotation = tRotation;
				mLocalScale = pParent is null ? tScale : Div(tScale, pParent.lossyScale);
			}
			Engine.Refresh(mGameObject);
		}

		public int childCount => mChildren.Count;
		/// <summary>
		/// An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException here,
		/// while Unity throws a UnityException that reports the child index as out of bounds.
		/// </summary>
		public Transform GetChild(int pIndex) => mChildren[pIndex];

		// A direct child by name, or a path of names separated by '/'.
		public Transform Find(string pName)
		{
			Transform tAt = this;
			foreach(string tPart in pName.Split('/'))
			{
				Transform tNext = null;
				foreach(Transform c in tAt.mChildren) if(c.mGameObject.mName == tPart) { tNext = c; break; }
				if(tNext is null) return null;
				tAt = tNext;
			}
			return tAt;
		}

		public IEnumerator GetEnumerator() => mChildren.ToArray().GetEnumerator();
		#endregion

		#region Values
		public Vector3 localPosition { get => mLocalPosition; set => mLocalPosition = value; }
		public Vector3 localScale { get => mLocalScale; set => mLocalScale = value; }

		public Vector3 position
		{
			get => mParent is null ? mLocalPosition : mParent.TransformPoint(mLocalPosition);
			set => mLocalPosition = mParent is null ? value : mParent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => mParent is null ? mLocalRotation : mParent.rotation * mLocalRotation;
			set => mLocalRotation = mParent is null ? value : Inverse(mParent.rotation) * value;
		}

		public Vector3 lossyScale => mParent is null ? mLocalScale : Mul(mParent.lossyScale, mLocalScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => mLocalRotation.eulerAngles; set => mLocalRotation = Quaternion.Euler(value); }

		public void Translate(Vector3 pTranslation) => Translate(pTranslation, Space.Self);
		public void Translate(Vector3 pTranslation, Space pSpace)
			=> position = position + (pSpace == Space.World ? pTranslation : rotation * pTranslation);

		public void Rotate(Vector3 pEulers) => Rotate(pEulers, Space.Self);
		public void Rotate(Vector3 pEulers, Space pSpace)
		{
			if(pSpace == Space.Self) mLocalRotation = mLocalRotation * Quaternion.Euler(pEulers);
			else rotation = Quaternion.Euler(pEulers) * rotation;
		}

		internal Vector3 TransformPoint(Vector3 pPoint)
		{
			Vector3 v = mLocalPosition + mLocalRotation * Mul(mLocalScale, pPoint);
			return mParent is null ? v : mParent.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 pPoint)
		{
			Vector3 v = mParent is null ? pPoint : mParent.InverseTransformPoint(pPoint);
			return Div(Inverse(mLocalRotation) * (v - mLocalPosition), mLocalScale);
		}

		static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		internal static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x != 0 ? a.x / b.x : 0, b.y != 0 ? a.y / b.y : 0, b.z != 0 ? a.z / b.z : 0);
		#endregion
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get => new Vector2(mLocalPosition.x, mLocalPosition.y);
			set => mLocalPosition = new Vector3(value.x, value.y, mLocalPosition.z);
		}
		public Vector3 anchoredPosition3D { get => mLocalPosition; set => mLocalPosition = value; }

		internal void CopyRect(RectTransform pFrom)
		{
			sizeDelta = pFrom.sizeDelta;
			anchorMin = pFrom.anchorMin;
			anchorMax = pFrom.anchorMax;
			pivot = pFrom.pivot;
		}
	}
}

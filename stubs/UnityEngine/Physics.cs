// Stand-in for UnityEngine's physics, kept plain (no solver): colliders are world-space axis-aligned boxes (from
// center/size/radius/height, the position and lossyScale; rotation ignored). Each fixed step a Rigidbody's
// velocity moves its object; a solid body moving down onto a solid collider without a body is set on its top.
// Then every pair with a body on at least one side (not the same body, not ignored) that begins to overlap (touching
// counts) gets OnTriggerEnter (either is a trigger) or OnCollisionEnter on both sides, and the Exit messages when
// they part; the messages go to the collider's object and to its Rigidbody's object. Raycast hits those boxes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal static readonly List<Collider> sAll = new List<Collider>();
		public bool enabled = true;
		public bool isTrigger;

		internal bool Alive => !mDestroyed && enabled && mGameObject.mActiveInHierarchy;

		internal virtual Vector3 Extents => Vector3.zero;
		internal virtual Vector3 Center => Vector3.zero;

		internal void GetBox(out Vector3 pMin, out Vector3 pMax)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 c = t.position + Transform.Mul(s, Center);
			Vector3 e = Transform.Mul(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), Extents);
			pMin = c - e;
			pMax = c + e;
		}

		internal Rigidbody Body()
		{
			for(Transform t = transform; !(t is null); t = t.mParent)
			{
				Rigidbody r = t.mGameObject.GetComponent<Rigidbody>();
				if(!(r is null)) return r;
			}
			return null;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center => center;
		internal override Vector3 Extents => size * 0.5f;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Vector3 Center => center;
		internal override Vector3 Extents => new Vector3(radius, radius, radius);
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;		// 0 = x, 1 = y, 2 = z
		internal override Vector3 Center => center;
		internal override Vector3 Extents
		{
			get
			{
				float tHalf = Mathf.Max(height * 0.5f, radius);
				return new Vector3(direction == 0 ? tHalf : radius, direction == 1 ? tHalf : radius, direction == 2 ? tHalf : radius);
			}
		}
	}

	public class Rigidbody : Component
	{
		internal static readonly List<Rigidbody> sAll = new List<Rigidbody>();
		[System.NonSerialized] Vector3 mVelocity;
		[System.NonSerialized] internal bool mSleeping;

		/// <summary>
		/// Velocity changes here only by assignment or Sleep: no gravity, drag or mass act on the
		/// body, whereas Unity applies gravity to a Rigidbody by default.
		/// </summary>
		public Vector3 velocity { get => mVelocity; set { mVelocity = value; mSleeping = false; } }
		public void Sleep() { mSleeping = true; mVelocity = Vector3.zero; }
		public void WakeUp() { mSleeping = false; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	// Given to one side of a contact: collider is the other side's collider.
	public class Collision
	{
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public ContactPoint[] contacts { get; }

		internal Collision(Collider pThis, Collider pOther, Vector3 pPoint)
		{
			collider = pOther;
			contacts = new[] { new ContactPoint { point = pPoint, thisCollider = pThis, otherCollider = pOther } };
		}
	}

	public struct Ray
	{
		Vector3 mDirection;
		public Ray(Vector3 pOrigin, Vector3 pDirection) { origin = pOrigin; mDirection = pDirection.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get => mDirection; set => mDirection = value.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider == null ? null : collider.transform;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask pMask) => pMask.value;
		public static implicit operator LayerMask(int pValue) => new LayerMask { value = pValue };
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> sIgnored = new HashSet<(Collider, Collider)>();
		static Dictionary<(Collider, Collider), bool> sContacts = new Dictionary<(Collider, Collider), bool>();
		static readonly List<Collider> sLive = new List<Collider>();
		static readonly List<Rigidbody> sBodyOf = new List<Rigidbody>();
		static Vector3[] sMin = new Vector3[0], sMax = new Vector3[0];
		const float kTouch = 1e-4f;

		static (Collider, Collider) Key(Collider a, Collider b) => a.mId < b.mId ? (a, b) : (b, a);

		public static void IgnoreCollision(Collider pA, Collider pB) => IgnoreCollision(pA, pB, true);
		public static void IgnoreCollision(Collider pA, Collider pB, bool pIgnore)
		{
			if(pA is null || pB is null) return;
			if(pIgnore) sIgnored.Add(Key(pA, pB)); else sIgnored.Remove(Key(pA, pB));
		}

		// Everything lies on the default layer (bit 0). A ray starting inside a box does not hit it.
		public static bool Raycast(Ray pRay, out RaycastHit pHit, float pMaxDistance, int pLayerMask)
		{
			pHit = default;
			if((pLayerMask & 1) == 0 || pRay.direction == Vector3.zero) return false;
			float[] o = { pRay.origin.x, pRay.origin.y, pRay.origin.z }, d = { pRay.direction.x, pRay.direction.y, pRay.direction.z };
			bool tFound = false;
			foreach(Collider c in Collider.sAll)
			{
				if(!c.Alive) continue;
				c.GetBox(out Vector3 tMin, out Vector3 tMax);
				float[] lo = { tMin.x, tMin.y, tMin.z }, hi = { tMax.x, tMax.y, tMax.z };
				float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
				int tAxis = -1;
				bool tMiss = false;
				for(int k = 0; k < 3 && !tMiss; k++)
				{
					if(Mathf.Abs(d[k]) < 1e-8f) { tMiss = o[k] < lo[k] || o[k] > hi[k]; continue; }
					float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
					if(t1 > t2) (t1, t2) = (t2, t1);
					if(t1 > tNear) { tNear = t1; tAxis = k; }
					if(t2 < tFar) tFar = t2;
					tMiss = tNear > tFar;
				}
				if(tMiss || tAxis < 0 || tNear < 0 || tNear > pMaxDistance || (tFound && tNear >= pHit.distance)) continue;
				var n = Vector3.zero;
				if(tAxis == 0) n.x = -System.Math.Sign(d[0]); else if(tAxis == 1) n.y = -System.Math.Sign(d[1]); else n.z = -System.Math.Sign(d[2]);
				pHit = new RaycastHit { point = pRay.origin + pRay.direction * tNear, normal = n, distance = tNear, collider = c };
				tFound = true;
			}
			return tFound;
		}

		internal static void Reset()
		{
			sIgnored.Clear();
			sContacts.Clear();
		}

		internal static void Step(float pDelta)
		{
			sLive.Clear();
			sBodyOf.Clear();
			foreach(Collider c in Collider.sAll) if(c.Alive) { sLive.Add(c); sBodyOf.Add(c.Body()); }
			int n = sLive.Count;
			if(sMin.Length < n) { sMin = new Vector3[n * 2]; sMax = new Vector3[n * 2]; }

			int tBodies = Rigidbody.sAll.Count;
			for(int i = 0; i < tBodies; i++)
			{
				Rigidbody r = Rigidbody.sAll[i];
				if(r.mDestroyed || r.mSleeping || !r.mGameObject.mActiveInHierarchy || r.velocity == Vector3.zero) continue;
				Vector3 tMove = r.velocity * pDelta;
				r.transform.position = r.transform.position + tMove;
				// No other contact is resolved: a body moving sideways or up, or meeting another
				// body, passes through, where Unity's solver would push the colliders apart.
				if(tMove.y < 0) Land(r, tMove.y);
			}

			for(int i = 0; i < n; i++) sLive[i].GetBox(out sMin[i], out sMax[i]);
			var tNow = new Dictionary<(Collider, Collider), bool>();
			var tEnters = new List<(Collider, Collider, bool)>();
			for(int i = 0; i < n; i++)
			{
				if(sBodyOf[i] is null) continue;
				for(int j = 0; j < n; j++)
				{
					if(j == i || ReferenceEquals(sBodyOf[i], sBodyOf[j]) || (!(sBodyOf[j] is null) && j < i)) continue;
					if(!Overlap(i, j)) continue;
					var k = Key(sLive[i], sLive[j]);
					if(sIgnored.Contains(k)) continue;
					if(sContacts.TryGetValue(k, out bool tTrigger)) tNow[k] = tTrigger;
					else { tTrigger = sLive[i].isTrigger || sLive[j].isTrigger; tNow[k] = tTrigger; tEnters.Add((k.Item1, k.Item2, tTrigger)); }
				}
			}
			var tExits = new List<(Collider, Collider, bool)>();
			foreach(KeyValuePair<(Collider, Collider), bool> kv in sContacts)
				if(!tNow.ContainsKey(kv.Key) && kv.Key.Item1.Alive && kv.Key.Item2.Alive && !sIgnored.Contains(kv.Key))
					tExits.Add((kv.Key.Item1, kv.Key.Item2, kv.Value));
			// Only Enter and Exit messages result; Unity also sends OnTriggerStay and
			// OnCollisionStay each step to pairs still in contact.
			sContacts = tNow;
			foreach((Collider a, Collider b, bool t) in tExits) Dispatch(a, b, t, false);
			foreach((Collider a, Collider b, bool t) in tEnters) Dispatch(a, b, t, true);
		}

		static bool Overlap(int i, int j)
			=> sMin[i].x <= sMax[j].x + kTouch && sMin[j].x <= sMax[i].x + kTouch
			&& sMin[i].y <= sMax[j].y + kTouch && sMin[j].y <= sMax[i].y + kTouch
			&& sMin[i].z <= sMax[j].z + kTouch && sMin[j].z <= sMax[i].z + kTouch;

		// A solid body that moved down through the top of a solid collider without a body is raised onto it.
		static void Land(Rigidbody pBody, float pMoveY)
		{
			float tRaise = 0;
			for(int i = 0; i < sLive.Count; i++)
			{
				if(!ReferenceEquals(sBodyOf[i], pBody) || sLive[i].isTrigger) continue;
				sLive[i].GetBox(out Vector3 a0, out Vector3 a1);
				for(int j = 0; j < sLive.Count; j++)
				{
					if(!(sBodyOf[j] is null) || sLive[j].isTrigger || sIgnored.Contains(Key(sLive[i], sLive[j]))) continue;
					sLive[j].GetBox(out Vector3 b0, out Vector3 b1);
					if(a0.x >= b1.x || b0.x >= a1.x || a0.z >= b1.z || b0.z >= a1.z) continue;
					if(a0.y < b1.y && a0.y - pMoveY >= b1.y - kTouch) tRaise = Mathf.Max(tRaise, b1.y - a0.y);
				}
			}
			if(tRaise > 0) pBody.transform.position = pBody.transform.position + new Vector3(0, tRaise, 0);
		}

		static void Dispatch(Collider a, Collider b, bool pTrigger, bool pEnter)
		{
			if(pTrigger)
			{
				string tName = pEnter ? "OnTriggerEnter" : "OnTriggerExit";
				SendContact(a, tName, b);
				SendContact(b, tName, a);
				return;
			}
			a.GetBox(out Vector3 a0, out Vector3 a1);
			b.GetBox(out Vector3 b0, out Vector3 b1);
			Vector3 tLo = new Vector3(Mathf.Max(a0.x, b0.x), Mathf.Max(a0.y, b0.y), Mathf.Max(a0.z, b0.z));
			Vector3 tHi = new Vector3(Mathf.Min(a1.x, b1.x), Mathf.Min(a1.y, b1.y), Mathf.Min(a1.z, b1.z));
			// One contact point is given, the centre of the overlap of the two boxes; Unity
			// reports the contact points its solver finds.
			Vector3 tPoint = (tLo + tHi) * 0.5f;
			string tMessage = pEnter ? "OnCollisionEnter" : "OnCollisionExit";
			SendContact(a, tMessage, new Collision(a, b, tPoint));
			SendContact(b, tMessage, new Collision(b, a, tPoint));
		}

		static void SendContact(Collider c, string pName, object pArg)
		{
			if(!c.Alive) return;
			GameObject g = c.mGameObject;
			Engine.SendAll(g, pName, true, pArg);
			Rigidbody r = c.Body();
			if(!(r is null) && !ReferenceEquals(r.mGameObject, g)) Engine.SendAll(r.mGameObject, pName, true, pArg);
		}
	}
}

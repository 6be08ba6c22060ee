// Stand-in for UnityEngine's Renderer and MeshRenderer: nothing is drawn. material gives the renderer its own copy
// of the shared material on first use. Visibility, kept plain: after LateUpdate an enabled renderer on an active
// object not behind the main camera (its z below the camera's) gets OnBecameVisible once; OnBecameInvisible when it
// falls behind. A renderer switched off or deactivated is simply no longer visible (no message). An object is first
// seen after its scripts have started, as it is drawn after the frame's updates.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		internal static readonly List<Renderer> sAll = new List<Renderer>();
		public bool enabled = true;
		[SerializeField] Material mMaterial;
		[System.NonSerialized] bool mOwnMaterial, mVisible;

		public Material sharedMaterial { get => mMaterial; set { mMaterial = value; mOwnMaterial = false; } }

		public Material material
		{
			get
			{
				if(!mOwnMaterial)
				{
					mMaterial = mMaterial == null ? new Material() : new Material(mMaterial) { name = mMaterial.name + " (Instance)" };
					mOwnMaterial = true;
				}
				return mMaterial;
			}
			set { mMaterial = value; mOwnMaterial = false; }
		}

		internal static void VisibilityPass()
		{
			Camera tCamera = Camera.main;
			float tCameraZ = tCamera == null ? float.NegativeInfinity : tCamera.transform.position.z;
			int n = sAll.Count;
			for(int i = 0; i < n; i++)
			{
				Renderer r = sAll[i];
				if(r.mDestroyed) continue;
				if(!r.enabled || !r.mGameObject.mActiveInHierarchy) { r.mVisible = false; continue; }
				if(r.mGameObject.mComponents.Exists(c => c is Behaviour b && b.mOnEnabled && !b.mStarted)) continue;
				bool tBehind = r.transform.position.z < tCameraZ;
				if(r.mVisible == !tBehind) continue;
				r.mVisible = !tBehind;
				Engine.SendAll(r.mGameObject, r.mVisible ? "OnBecameVisible" : "OnBecameInvisible", false, null);
			}
		}
	}

	public class MeshRenderer : Renderer { }
}

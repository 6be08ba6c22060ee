// Stand-in for UnityEngine's leaf parts (Animator, ParticleSystem, AudioSource/AudioClip, Material, Mesh/MeshFilter,
// Camera, RenderSettings, Gizmos, GUI, textures, CanvasGroup): plain state kept for code and tests to read,
// no renderer, no animation, no particles, no audio output.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	// Parameters set are kept (no state machine runs); triggers stay set until ResetTrigger.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		readonly Dictionary<string, int> mInts = new Dictionary<string, int>();
		readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();
		readonly HashSet<string> mTriggers = new HashSet<string>();
		[System.NonSerialized] public float forcedNormalizedTime;		// host-only reader: the last ForceStateNormalizedTime

		public void SetInteger(string pName, int pValue) { mInts[pName] = pValue; }
		public void SetFloat(string pName, float pValue) { mFloats[pName] = pValue; }
		public void SetBool(string pName, bool pValue) { mBools[pName] = pValue; }
		public void SetTrigger(string pName) { mTriggers.Add(pName); }
		public void ResetTrigger(string pName) { mTriggers.Remove(pName); }
		public int GetInteger(string pName) => mInts.TryGetValue(pName, out int v) ? v : 0;
		public float GetFloat(string pName) => mFloats.TryGetValue(pName, out float v) ? v : 0f;
		public bool GetBool(string pName) => mBools.TryGetValue(pName, out bool v) && v;
		public bool GetTriggerSet(string pName) => mTriggers.Contains(pName);	// host-only reader
		public void ForceStateNormalizedTime(float pTime) { forcedNormalizedTime = pTime; }
	}

	// Plays nothing; isPlaying follows Play/Stop, emitted particles are counted.
	public class ParticleSystem : Component
	{
		[System.NonSerialized] bool mPlaying;
		[System.NonSerialized] public int emitCount;			// host-only reader: particles asked for by Emit
		public bool isPlaying => mPlaying;
		public void Play() { mPlaying = true; }
		public void Play(bool pWithChildren) { mPlaying = true; }
		public void Stop() { mPlaying = false; }
		public void Stop(bool pWithChildren) { mPlaying = false; }
		public void Emit(int pCount) { emitCount += pCount; }
		public void Simulate(float pTime, bool pWithChildren, bool pRestart) { mPlaying = false; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string pName) { name = pName; }	// host-only: clips are made by the host
	}

	// No sound: playing state and the clips asked for are kept. A played clip plays until Stop or Pause.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		public float pitch = 1f;
		public bool playOnAwake = true;
		[System.NonSerialized] bool mPlaying;
		[System.NonSerialized] public AudioClip lastOneShot;		// host-only reader: the last clip given to PlayOneShot
		[System.NonSerialized] public float lastDelay;				// host-only reader: the delay of the last PlayDelayed
		public bool isPlaying => mPlaying;
		public void Play() { mPlaying = clip != null; }
		public void PlayDelayed(float pDelay) { lastDelay = pDelay; Play(); }
		public void PlayOneShot(AudioClip pClip) { lastOneShot = pClip; }
		public void PlayOneShot(AudioClip pClip, float pVolumeScale) { lastOneShot = pClip; }
		public void Pause() { mPlaying = false; }
		public void Stop() { mPlaying = false; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material pSource)
		{
			name = pSource.name;
			mColors = new Dictionary<string, Color>(pSource.mColors);
			mFloats = new Dictionary<string, float>(pSource.mFloats);
			mainTextureOffset = pSource.mainTextureOffset;
		}
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string pName, Color pValue) { mColors[pName] = pValue; }
		public Color GetColor(string pName) => mColors.TryGetValue(pName, out Color v) ? v : Color.white;
		public void SetFloat(string pName, float pValue) { mFloats[pName] = pValue; }
		public float GetFloat(string pName) => mFloats.TryGetValue(pName, out float v) ? v : 0f;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public readonly int width, height;
		public Texture2D(int pWidth, int pHeight) { width = pWidth; height = pHeight; }
	}

	public class Mesh : Object
	{
		Vector3[] mVertices = new Vector3[0];
		Color[] mColors = new Color[0];
		public Vector3[] vertices { get => (Vector3[])mVertices.Clone(); set => mVertices = (Vector3[])value.Clone(); }
		public Color[] colors { get => (Color[])mColors.Clone(); set => mColors = (Color[])value.Clone(); }
	}

	// mesh gives this filter its own copy of the shared mesh on first use (and makes it the shared one).
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[System.NonSerialized] Mesh mOwnMesh;
		public Mesh mesh
		{
			get
			{
				if(mOwnMesh == null && sharedMesh != null)
				{
					mOwnMesh = new Mesh { name = sharedMesh.name + " Instance", vertices = sharedMesh.vertices, colors = sharedMesh.colors };
					sharedMesh = mOwnMesh;
				}
				return mOwnMesh;
			}
			set { mOwnMesh = value; sharedMesh = value; }
		}
	}

	public partial class Camera : Behaviour
	{
		public Color backgroundColor = Color.black;

		// The first enabled camera on an active object tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera tFirst = null;
				foreach(GameObject tObject in Engine.AllObjects())
				{
					if(!tObject.activeInHierarchy) continue;
					Camera tCamera = tObject.GetComponent<Camera>();
					if(tCamera == null || !tCamera.enabled) continue;
					if(tObject.CompareTag("MainCamera")) return tCamera;
					if(tFirst == null) tFirst = tCamera;
				}
				return tFirst;
			}
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor = Color.white;
		public static float fogStartDistance = 0f;
		public static float fogEndDistance = 300f;
	}

	// Editor drawing: nothing is drawn, the colour is kept.
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 pCenter, float pRadius) { }
		public static void DrawWireSphere(Vector3 pCenter, float pRadius) { }
		public static void DrawWireCube(Vector3 pCenter, Vector3 pSize) { }
	}

	// Immediate-mode buttons: nothing is drawn; Button is true for the text the host has put in ClickedButton.
	public static class GUI
	{
		public static string ClickedButton;		// host-only: text of the button to click in the next OnGUI pass
		public static bool Button(Rect pPosition, string pText)
		{
			if(ClickedButton == null || ClickedButton != pText) return false;
			ClickedButton = null;
			return true;
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

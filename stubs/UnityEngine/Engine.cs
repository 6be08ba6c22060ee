// Stand-in for the engine's player loop (host-only API, not part of Unity's): scene registry and loading, the
// frame loop, message dispatch by reflection (found on the class and its bases whatever the visibility), object
// life (Awake/OnEnable/Start/OnDisable/OnDestroy), destroys at the end of the frame, coroutines and Invoke.
// Frame: the host's destroys; pending Awake/OnEnable; Start; fixed steps (FixedUpdate, bodies, contacts); Update;
// coroutines, Invoke; LateUpdate; visibility; OnGUI; WaitForEndOfFrame; destroys; a pending LoadLevel; input's
// one-frame flags cleared.
// Exceptions thrown by scripts are logged (as the engine does) and kept in Exceptions; the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static bool CreatingAssets;
		public static int FrameCount { get; private set; }
		public static string LoadedSceneName { get; private set; }
		public static bool HasQuit { get; private set; }
		public static readonly List<Exception> Exceptions = new List<Exception>();

		struct Call { public Behaviour B; public MethodInfo M; }
		sealed class Invocation { public MonoBehaviour B; public string Name; public double Due; public bool Done; }

		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<Call> sFixed = new List<Call>(), sUpdate = new List<Call>(), sLate = new List<Call>(), sGui = new List<Call>();
		static List<Behaviour> sPending = new List<Behaviour>(), sStartQueue = new List<Behaviour>();
		static List<Object> sDestroyQueue = new List<Object>();
		static List<Coroutine> sCoroutines = new List<Coroutine>(), sEndOfFrame = new List<Coroutine>();
		static readonly List<Invocation> sInvokes = new List<Invocation>();
		static int sDefer;
		static string sPendingLevel;
		static bool sPendingQuit, sInFrame, sAnyDestroyed;
		static double sFixedTime;

		#region Host API
		public static void RegisterScene(string pName, Action pBuild) => sScenes[pName] = pBuild;
		public static void LoadFirstScene(string pName) => LoadLevelNow(pName);

		public static void RunFrames(int pCount)
		{
			for(int i = 0; i < pCount && !HasQuit; i++) Frame();
		}

		public static IEnumerable<GameObject> AllObjects()
		{
			for(int i = 0; i < sObjects.Count; i++)
				if(!sObjects[i].mDestroyed && !sObjects[i].mAsset) yield return sObjects[i];
		}

		public static void Quit()
		{
			if(HasQuit) return;
			SendToAll("OnApplicationQuit", false, null);
			PlayerPrefs.Save();
			HasQuit = true;
		}

		public static void SendApplicationPause(bool pPaused) => SendToAll("OnApplicationPause", true, pPaused);

		public static void Reset()
		{
			foreach(GameObject g in sObjects)
			{
				g.mDestroyed = true;
				foreach(Component c in g.mComponents) c.mDestroyed = true;
			}
			sObjects.Clear();
			sScenes.Clear();
			sFixed.Clear(); sUpdate.Clear(); sLate.Clear(); sGui.Clear();
			sPending.Clear(); sStartQueue.Clear(); sDestroyQueue.Clear();
			sCoroutines.Clear(); sEndOfFrame.Clear(); sInvokes.Clear();
			Collider.sAll.Clear(); Rigidbody.sAll.Clear(); Renderer.sAll.Clear();
			Physics.Reset();
			Input.Reset();
			Time.Reset();
			Application.OpenedURLs.Clear();
			GUI.ClickedButton = null;
			Exceptions.Clear();
			sDefer = 0;
			sPendingLevel = null;
			sPendingQuit = sInFrame = sAnyDestroyed = false;
			sFixedTime = 0;
			CreatingAssets = false;
			FrameCount = 0;
			LoadedSceneName = null;
			HasQuit = false;
		}
		#endregion

		#region Frame
		static void Frame()
		{
			sInFrame = true;
			FrameCount++;
			Input.BeginFrame();
			Time.BeginFrame();
			ProcessDestroys();	// those the host asked for between frames: its click ended the frame before
			Flush();
			RunStarts();
			sFixedTime += Time.deltaTime;
			while(Time.fixedDeltaTime > 0 && sFixedTime >= Time.fixedDeltaTime - 1e-6)
			{
				sFixedTime -= Time.fixedDeltaTime;
				Time.sInFixedStep = true;
				CallEach(sFixed);
				Physics.Step(Time.fixedDeltaTime);
				Time.sInFixedStep = false;
			}
			CallEach(sUpdate);
			RunCoroutines();
			RunInvokes();
			CallEach(sLate);
			Renderer.VisibilityPass();
			// OnGUI is called once per frame here, while Unity calls it several times in a frame,
			// once for each GUI event such as layout, repaint and input, so a script's OnGUI gets
			// only a single pass per frame.
			CallEach(sGui);
			List<Coroutine> tEnd = sEndOfFrame;
			sEndOfFrame = new List<Coroutine>();
			foreach(Coroutine co in tEnd) if(!co.mDone) Step(co);
			// Destroys asked for during the frame take effect only at this point, after
			// LateUpdate, the visibility pass, OnGUI and the end-of-frame routines, so all of
			// those still see the object. Unity instead carries out Destroy after the current
			// Update loop and before rendering.
			ProcessDestroys();
			if(sPendingLevel != null)
			{
				string tLevel = sPendingLevel;
				sPendingLevel = null;
				LoadLevelNow(tLevel);
			}
			Purge();
			Input.EndFrame();
			sInFrame = false;
			if(sPendingQuit) Quit();
		}

		// A behaviour enabled during a pass gets its first call of that kind in the next frame.
		static void CallEach(List<Call> pList)
		{
			int n = pList.Count;
			bool[] tOn = new bool[n];
			for(int i = 0; i < n; i++) tOn[i] = pList[i].B.mOnEnabled && pList[i].B.mStarted;
			for(int i = 0; i < n; i++)
			{
				Call c = pList[i];
				if(tOn[i] && c.B.mOnEnabled) Run(c.M, c.B, null);
			}
		}

		static void RunStarts()
		{
			var tKeep = new List<Behaviour>();
			while(sStartQueue.Count > 0)
			{
				List<Behaviour> tList = sStartQueue;
				sStartQueue = new List<Behaviour>();
				foreach(Behaviour b in tList)
				{
					if(b.mDestroyed) continue;
					if(!b.mOnEnabled) { tKeep.Add(b); continue; }
					b.mStarted = true;
					Send(b, "Start", false, null);
				}
			}
			sStartQueue = tKeep;
		}

		static void Purge()
		{
			if(!sAnyDestroyed) return;
			sAnyDestroyed = false;
			sObjects.RemoveAll(g => g.mDestroyed);
			foreach(List<Call> l in new[] { sFixed, sUpdate, sLate, sGui }) l.RemoveAll(c => c.B.mDestroyed);
			sStartQueue.RemoveAll(b => b.mDestroyed);
			sInvokes.RemoveAll(i => i.B.mDestroyed);
			Collider.sAll.RemoveAll(c => c.mDestroyed);
			Rigidbody.sAll.RemoveAll(c => c.mDestroyed);
			Renderer.sAll.RemoveAll(c => c.mDestroyed);
		}
		#endregion

		#region Scenes
		internal static void RequestLoad(string pName) => sPendingLevel = pName;
		internal static void RequestQuit() { if(sInFrame) sPendingQuit = true; else Quit(); }

		static void LoadLevelNow(string pName)
		{
			if(!sScenes.TryGetValue(pName, out Action tBuild))
			{
				Debug.Log("Level '" + pName + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach(GameObject g in sObjects.ToArray())
				if(!g.mDestroyed && !g.mAsset && !g.mKeep && g.mTransform.mParent is null) DestroyNow(g);
			ProcessDestroys();
			LoadedSceneName = pName;
			BeginDefer();
			try { tBuild(); }
			finally { EndDefer(); }
		}

		internal static GameObject Find(string pName)
		{
			foreach(GameObject g in sObjects)
				if(!g.mDestroyed && !g.mAsset && g.mActiveInHierarchy && g.mName == pName) return g;
			return null;
		}
		#endregion

		#region Object life
		internal static void Register(GameObject pObject) => sObjects.Add(pObject);

		internal static void ComponentAdded(Component pComponent)
		{
			if(pComponent.mGameObject.mAsset) return;
			if(pComponent is Collider tCollider) Collider.sAll.Add(tCollider);
			else if(pComponent is Rigidbody tBody) Rigidbody.sAll.Add(tBody);
			else if(pComponent is Renderer tRenderer) Renderer.sAll.Add(tRenderer);
			if(!(pComponent is Behaviour b)) return;
			AddCall(sFixed, b, "FixedUpdate");
			AddCall(sUpdate, b, "Update");
			AddCall(sLate, b, "LateUpdate");
			AddCall(sGui, b, "OnGUI");
			Touch(b);
		}

		static void AddCall(List<Call> pList, Behaviour b, string pName)
		{
			foreach(MethodInfo m in Methods(b.GetType(), pName))
				if(m.GetParameters().Length == 0) { pList.Add(new Call { B = b, M = m }); return; }
		}

		internal static void BeginDefer() => sDefer++;
		internal static void EndDefer() { if(--sDefer == 0) Flush(); }

		// Awake/OnEnable held back during a scene build or an Instantiate run now, in creation order.
		static void Flush()
		{
			while(sPending.Count > 0)
			{
				List<Behaviour> tList = sPending;
				sPending = new List<Behaviour>();
				tList.Sort((a, b) => a.mId.CompareTo(b.mId));
				foreach(Behaviour b in tList) { b.mPending = false; Sync(b); }
			}
		}

		// Works out activeInHierarchy below pObject again; objects that changed get their behaviours synced.
		internal static void Refresh(GameObject pObject)
		{
			var tChanged = new List<GameObject>();
			UpdateActive(pObject, tChanged);
			foreach(GameObject g in tChanged)
				if(!g.mActiveInHierarchy)
					foreach(Component c in g.mComponents) if(c is MonoBehaviour m) StopCoroutines(m, null);
			foreach(GameObject g in tChanged)
				foreach(Component c in g.mComponents.ToArray()) if(c is Behaviour b) Touch(b);
		}

		static void UpdateActive(GameObject g, List<GameObject> pChanged)
		{
			Transform tParent = g.mTransform.mParent;
			bool tActive = g.mActiveSelf && (tParent is null || tParent.mGameObject.mActiveInHierarchy);
			if(tActive == g.mActiveInHierarchy) return;
			g.mActiveInHierarchy = tActive;
			pChanged.Add(g);
			foreach(Transform c in g.mTransform.mChildren) UpdateActive(c.mGameObject, pChanged);
		}

		internal static void Touch(Behaviour b)
		{
			if(b.mDestroyed || b.mGameObject.mAsset) return;
			if(sDefer > 0) { if(!b.mPending) { b.mPending = true; sPending.Add(b); } return; }
			Sync(b);
		}

		// Brings a behaviour's messages in line with its state: Awake once active, OnEnable/OnDisable on changes.
		static void Sync(Behaviour b)
		{
			if(b.mDestroyed) return;
			GameObject g = b.mGameObject;
			if(g.mActiveInHierarchy && !b.mAwoken)
			{
				b.mAwoken = true;
				Send(b, "Awake", false, null);
			}
			bool tWant = !b.mDestroyed && b.mAwoken && b.mEnabled && g.mActiveInHierarchy;
			if(tWant && !b.mOnEnabled)
			{
				b.mOnEnabled = true;
				Send(b, "OnEnable", false, null);
				if(!b.mStartQueued) { b.mStartQueued = true; sStartQueue.Add(b); }
			}
			else if(!tWant && b.mOnEnabled)
			{
				b.mOnEnabled = false;
				Send(b, "OnDisable", false, null);
			}
		}

		internal static void QueueDestroy(Object pObject)
		{
			// A Transform given to Destroy is dropped here without a word, while Unity refuses to
			// destroy a Transform component and logs an error telling the caller to destroy its
			// game object instead.
			if(Object.IsNull(pObject) || pObject is Transform) return;
			sDestroyQueue.Add(pObject);
		}

		static void ProcessDestroys()
		{
			while(sDestroyQueue.Count > 0)
			{
				List<Object> tList = sDestroyQueue;
				sDestroyQueue = new List<Object>();
				foreach(Object o in tList) DestroyNow(o);
			}
		}

		static void DestroyNow(Object pObject)
		{
			if(pObject.mDestroyed) return;
			sAnyDestroyed = true;
			if(pObject is GameObject g)
			{
				var tAll = new List<GameObject>();
				Collect(g, tAll);
				foreach(GameObject o in tAll)
					foreach(Component c in o.mComponents.ToArray())
						if(c is Behaviour b && b.mOnEnabled) { b.mOnEnabled = false; Send(b, "OnDisable", false, null); }
				foreach(GameObject o in tAll)
					foreach(Component c in o.mComponents.ToArray())
						if(c is Behaviour b && b.mAwoken && !b.mDestroyed) Send(b, "OnDestroy", false, null);
				Transform tParent = g.mTransform.mParent;
				if(!(tParent is null)) tParent.mChildren.Remove(g.mTransform);
				foreach(GameObject o in tAll)
				{
					o.mDestroyed = true;
					foreach(Component c in o.mComponents)
					{
						c.mDestroyed = true;
						if(c is MonoBehaviour m) StopCoroutines(m, null);
					}
				}
			}
			else if(pObject is Component c)
			{
				if(c is Behaviour b)
				{
					if(b.mOnEnabled) { b.mOnEnabled = false; Send(b, "OnDisable", false, null); }
					if(b.mAwoken) Send(b, "OnDestroy", false, null);
				}
				c.mGameObject.mComponents.Remove(c);
				c.mDestroyed = true;
				if(c is MonoBehaviour m) StopCoroutines(m, null);
			}
			else pObject.mDestroyed = true;
		}

		static void Collect(GameObject g, List<GameObject> pAll)
		{
			pAll.Add(g);
			foreach(Transform c in g.mTransform.mChildren) Collect(c.mGameObject, pAll);
		}
		#endregion

		#region Messages
		static readonly Dictionary<(Type, string), MethodInfo[]> sMethods = new Dictionary<(Type, string), MethodInfo[]>();

		// The methods of that name (at most one parameter) on the most derived class that declares one.
		internal static MethodInfo[] Methods(Type pType, string pName)
		{
			if(sMethods.TryGetValue((pType, pName), out MethodInfo[] tFound)) return tFound;
			tFound = Array.Empty<MethodInfo>();
			for(Type t = pType; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				var tList = new List<MethodInfo>();
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(m.Name == pName && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) tList.Add(m);
				if(tList.Count > 0) { tFound = tList.ToArray(); break; }
			}
			sMethods[(pType, pName)] = tFound;
			return tFound;
		}

		internal static object Run(MethodInfo pMethod, object pTarget, object[] pArgs)
		{
			try { return pMethod.Invoke(pTarget, BindingFlags.DoNotWrapExceptions, null, pArgs, null); }
			catch(Exception e) { LogException(e); return null; }
		}

		internal static void LogException(Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Calls the message on one behaviour; false when it has no method of that name.
		internal static bool Send(Behaviour b, string pName, bool pHasArg, object pArg)
		{
			MethodInfo[] tMethods = Methods(b.GetType(), pName);
			if(tMethods.Length == 0) return false;
			MethodInfo tPick = null;
			if(pHasArg)
				foreach(MethodInfo m in tMethods)
				{
					ParameterInfo[] p = m.GetParameters();
					if(p.Length == 1 && (pArg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(pArg))) { tPick = m; break; }
				}
			if(tPick == null) foreach(MethodInfo m in tMethods) if(m.GetParameters().Length == 0) { tPick = m; break; }
			if(tPick == null && !pHasArg)
				foreach(MethodInfo m in tMethods) if(!m.GetParameters()[0].ParameterType.IsValueType) { tPick = m; pHasArg = true; break; }
			if(tPick == null)
			{
				Debug.Log("Failed to call function " + pName + " of class " + b.GetType().Name + "\nCalling function " + pName
					+ (pHasArg ? " with the wrong type of parameter" : " with no parameters but the function requires 1."));
				return true;
			}
			Run(tPick, b, tPick.GetParameters().Length == 0 ? null : new[] { pArg });
			return true;
		}

		// SendMessage/BroadcastMessage: every behaviour (enabled or not) of the active object (and its active children).
		internal static void Send(GameObject g, string pName, bool pHasArg, object pArg, SendMessageOptions pOptions, bool pBroadcast)
		{
			int tFound = 0;
			if(pBroadcast)
			{
				var tAll = new List<GameObject>();
				Collect(g, tAll);
				foreach(GameObject o in tAll) tFound += SendAll(o, pName, pHasArg, pArg);
			}
			else tFound = SendAll(g, pName, pHasArg, pArg);
			if(tFound == 0 && pOptions == SendMessageOptions.RequireReceiver)
				Debug.Log((pBroadcast ? "BroadcastMessage " : "SendMessage ") + pName + " has no receiver!");
		}

		internal static int SendAll(GameObject g, string pName, bool pHasArg, object pArg)
		{
			if(g.mDestroyed || g.mAsset || !g.mActiveInHierarchy) return 0;
			int tFound = 0;
			foreach(Component c in g.mComponents.ToArray())
				if(c is Behaviour b && !b.mDestroyed && Send(b, pName, pHasArg, pArg)) tFound++;
			return tFound;
		}

		static void SendToAll(string pName, bool pHasArg, object pArg)
		{
			foreach(GameObject g in sObjects.ToArray())
				if(!g.mDestroyed && !g.mAsset && g.mActiveInHierarchy)
					foreach(Component c in g.mComponents.ToArray())
						if(c is Behaviour b && b.mAwoken && !b.mDestroyed) Send(b, pName, pHasArg, pArg);
		}
		#endregion

		#region Coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator pRoutine, string pName)
		{
			if(pRoutine == null) return null;
			if(b.mDestroyed || !b.mGameObject.mActiveInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { mOwner = b, mName = pName };
			co.mStack.Push(pRoutine);
			(b.mCoroutines ??= new List<Coroutine>()).Add(co);
			sCoroutines.Add(co);
			Step(co);
			return co;
		}

		// Stops the routines started under that name, or all of them (null).
		internal static void StopCoroutines(MonoBehaviour b, string pName)
		{
			if(b.mCoroutines == null) return;
			foreach(Coroutine co in b.mCoroutines) if(pName == null || co.mName == pName) co.mDone = true;
			b.mCoroutines.RemoveAll(co => co.mDone);
		}

		// Runs the routine to its next yield and notes what it waits for.
		static void Step(Coroutine co)
		{
			while(!co.mDone)
			{
				if(co.mStack.Count == 0) { co.mDone = true; break; }
				IEnumerator e = co.mStack.Peek();
				bool tMoved;
				try { tMoved = e.MoveNext(); }
				catch(Exception x) { LogException(x); co.mDone = true; break; }
				if(co.mDone) break;
				if(!tMoved) { co.mStack.Pop(); continue; }
				object y = e.Current;
				if(y is IEnumerator tNested) { co.mStack.Push(tNested); continue; }
				co.mResumeFrame = FrameCount + 1;
				co.mWaitFor = y as Coroutine;
				co.mUntil = y is WaitForSeconds w ? Time.sTime + w.mSeconds : 0;
				if(y is WaitForEndOfFrame) sEndOfFrame.Add(co);
				co.mAtEndOfFrame = y is WaitForEndOfFrame;
				return;
			}
			co.mOwner.mCoroutines?.Remove(co);
		}

		static void RunCoroutines()
		{
			int n = sCoroutines.Count;
			for(int i = 0; i < n; i++)
			{
				Coroutine co = sCoroutines[i];
				if(co.mDone || co.mAtEndOfFrame) continue;
				if(co.mWaitFor != null ? !co.mWaitFor.mDone : (FrameCount < co.mResumeFrame || Time.sTime < co.mUntil - 1e-6)) continue;
				Step(co);
			}
			sCoroutines.RemoveAll(co => co.mDone);
		}

		internal static void AddInvoke(MonoBehaviour b, string pName, float pTime)
			=> sInvokes.Add(new Invocation { B = b, Name = pName, Due = Time.sTime + pTime });

		static void RunInvokes()
		{
			int n = sInvokes.Count;
			for(int i = 0; i < n; i++)
			{
				Invocation v = sInvokes[i];
				if(v.Done || v.B.mDestroyed || Time.sTime < v.Due - 1e-6) continue;
				v.Done = true;
				MethodInfo tMethod = Array.Find(Methods(v.B.GetType(), v.Name), m => m.GetParameters().Length == 0);
				if(tMethod == null) Debug.Log("Trying to Invoke method: " + v.B.GetType().Name + "." + v.Name + " couldn't be called.");
				else Run(tMethod, v.B, null);
			}
			sInvokes.RemoveAll(v => v.Done || v.B.mDestroyed);
		}
		#endregion
	}
}

// Stand-in for UnityEngine.Application: LoadLevel and Quit are done by the Engine at the end of the frame (Quit at
// once outside a frame); OpenURL is logged; ExternalCall hands the call to the host page's ExternalCallHandler.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static readonly List<string> OpenedURLs = new List<string>();	// host-only reader
		public static System.Action<string, object[]> ExternalCallHandler;		// host-only: set by the host page

		public static void LoadLevel(string pName) => Engine.RequestLoad(pName);
		public static void Quit() => Engine.RequestQuit();

		public static void OpenURL(string pUrl)
		{
			OpenedURLs.Add(pUrl);
			Debug.Log("OpenURL: " + pUrl);
		}

		public static void ExternalCall(string pFunctionName, params object[] pArgs) => ExternalCallHandler?.Invoke(pFunctionName, pArgs);
	}
}

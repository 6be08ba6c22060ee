// Stand-in for UnityEngine.Input, fed by the host: PressKey makes GetKeyDown true during the next frame only;
// SetMouse queues a change of button 0 and of the mouse position, applied one per frame from the next frame on
// (GetMouseButtonDown/Up are true in the frame the button changes).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Escape, Space, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		static HashSet<KeyCode> sPressed = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>();
		static readonly Queue<(bool, Vector3)> sMouse = new Queue<(bool, Vector3)>();
		static bool sButton, sButtonDown, sButtonUp;

		public static Vector3 mousePosition { get; private set; }

		public static void PressKey(KeyCode pKey) => sPressed.Add(pKey);
		public static void SetMouse(bool pDown, Vector3 pPosition) => sMouse.Enqueue((pDown, pPosition));

		public static bool GetKeyDown(KeyCode pKey) => sDown.Contains(pKey);

		// Key names as the engine writes them ("up", "return", "space", ...).
		public static bool GetKeyDown(string pName)
		{
			switch(pName)
			{
				case "up": return GetKeyDown(KeyCode.UpArrow);
				case "down": return GetKeyDown(KeyCode.DownArrow);
				case "left": return GetKeyDown(KeyCode.LeftArrow);
				case "right": return GetKeyDown(KeyCode.RightArrow);
				case "enter": return GetKeyDown(KeyCode.KeypadEnter);
				default: return System.Enum.TryParse(pName, true, out KeyCode k) && GetKeyDown(k);
			}
		}

		public static bool GetMouseButton(int pButton) => pButton == 0 && sButton;
		public static bool GetMouseButtonDown(int pButton) => pButton == 0 && sButtonDown;
		public static bool GetMouseButtonUp(int pButton) => pButton == 0 && sButtonUp;

		internal static void BeginFrame()
		{
			(sDown, sPressed) = (sPressed, sDown);
			sPressed.Clear();
			if(sMouse.Count == 0) return;
			(bool tDown, Vector3 tPosition) = sMouse.Dequeue();
			mousePosition = tPosition;
			if(tDown == sButton) return;
			sButton = tDown;
			if(tDown) sButtonDown = true; else sButtonUp = true;
		}

		internal static void EndFrame()
		{
			sDown.Clear();
			sButtonDown = sButtonUp = false;
		}

		internal static void Reset()
		{
			sPressed.Clear();
			sDown.Clear();
			sMouse.Clear();
			sButton = sButtonDown = sButtonUp = false;
			mousePosition = Vector3.zero;
		}
	}
}

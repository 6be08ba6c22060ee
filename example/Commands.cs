/*
 * The typed commands of the example (one a line): they drive the engine stand-in as a player would
 * (frames, keys, mouse, clicks) and show what a player would see. Run returns a command's output;
 * what the game logs goes to standard output as it happens. Tests may drive it as the program does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Commands
{
	public const string Help =
@"Commands:
  help                       this list
  frames N                   run N frames (50 frames = 1 second)
  key KEY                    press a key for one frame: UpArrow DownArrow LeftArrow RightArrow Space Return Escape
  down X Y | up X Y          mouse button down / up at X Y (pixels, 0 0 = bottom left), then a frame
  tap X Y                    down and up at X Y (a frame after each)
  swipe X1 Y1 X2 Y2          down at X1 Y1, a frame, moved (held) to X2 Y2, a frame, up there, a frame
  click NAME                 tap the button (or toggle) named NAME once its screen has entered (at
                             most 2 s of frames); a name no object has clicks the on-screen GUI
                             button of that text (the numbered music buttons)
  show                       the open screens (marked while entering or leaving), their texts, the
                             buttons that can be clicked, score and coins
  prefs                      all PlayerPrefs
  open CLASS                 open a screen by its class name (e.g. SettingsMenuManager, MenuItemsManager)
  quit                       quit the game (OnApplicationQuit, prefs saved)";

	// The screen manager of the screen last opened by `open`: clicks prefer buttons under it.
	GameObject mFocus;
	string mFocusScene;

	// Registers the three scenes under the names the game loads.
	public static void RegisterScenes()
	{
		Engine.RegisterScene("Loading", LoadingScene.Build);
		Engine.RegisterScene("MainMenu", MainMenuScene.Build);
		Engine.RegisterScene("GameScene", GameScene.Build);
	}

	// Runs one command line and returns its output ("" when it has none).
	public string Run(string pLine)
	{
		string[] tWords = pLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (tWords.Length == 0)
		{
			return "";
		}
		try
		{
			switch (tWords[0].ToLowerInvariant())
			{
				case "help": return Help;
				case "frames": Engine.RunFrames(Int(tWords, 1)); return "";
				case "key": return Key(tWords);
				case "down": Mouse(true, Num(tWords, 1), Num(tWords, 2)); return "";
				case "up": Mouse(false, Num(tWords, 1), Num(tWords, 2)); return "";
				case "tap":
					Mouse(true, Num(tWords, 1), Num(tWords, 2));
					Mouse(false, Num(tWords, 1), Num(tWords, 2));
					return "";
				case "swipe":
					Mouse(true, Num(tWords, 1), Num(tWords, 2));
					Mouse(true, Num(tWords, 3), Num(tWords, 4));
					Mouse(false, Num(tWords, 3), Num(tWords, 4));
					return "";
				case "click": return Click(Arg(tWords, 1));
				case "show": return Show();
				case "prefs": return Prefs();
				case "open": return Open(Arg(tWords, 1));
				case "quit": Engine.Quit(); return "quit";
				default: return "unknown command: " + tWords[0] + " (try help)";
			}
		}
		catch (ArgumentException tError)
		{
			return "error: " + tError.Message;
		}
	}

	#region Input
	static string Arg(string[] pWords, int pIndex)
	{
		if (pWords.Length <= pIndex)
		{
			throw new ArgumentException("missing argument (try help)");
		}
		return pWords[pIndex];
	}

	static int Int(string[] pWords, int pIndex)
	{
		int tValue;
		if (!int.TryParse(Arg(pWords, pIndex), out tValue) || tValue < 0)
		{
			throw new ArgumentException("not a count: " + pWords[pIndex]);
		}
		return tValue;
	}

	static float Num(string[] pWords, int pIndex)
	{
		float tValue;
		if (!float.TryParse(Arg(pWords, pIndex), NumberStyles.Float, CultureInfo.InvariantCulture, out tValue))
		{
			throw new ArgumentException("not a number: " + pWords[pIndex]);
		}
		return tValue;
	}

	static string Key(string[] pWords)
	{
		KeyCode tKey;
		if (!Enum.TryParse(Arg(pWords, 1), true, out tKey))
		{
			throw new ArgumentException("unknown key: " + pWords[1]);
		}
		Input.PressKey(tKey);
		Engine.RunFrames(1);
		return "";
	}

	static void Mouse(bool pDown, float pX, float pY)
	{
		Input.SetMouse(pDown, new Vector3(pX, pY, 0f));
		Engine.RunFrames(1);
	}
	#endregion

	#region Click
	// A tap on the named button, as a player taps once its screen has entered (frames run while it
	// enters, at most 100): the mouse goes down at it, a frame, up at it with the click (onClick) on
	// the up, a frame.
	string Click(string pName)
	{
		GameObject tObj = Clickable(pName);
		for (int i = 0; i < 100 && tObj != null && SceneKit.Animating(tObj.transform); i++)
		{
			Engine.RunFrames(1);
		}
		if (tObj == null || !tObj.activeInHierarchy)
		{
			if (GUIButtons().Contains(pName))
			{
				GUI.ClickedButton = pName;
				Engine.RunFrames(1);
				return "";
			}
			return "no button " + pName + " on screen";
		}
		if (!CanClick(tObj))
		{
			return pName + " can't be clicked now";
		}
		Vector3 tAt = tObj.transform.position;
		Input.SetMouse(true, tAt);
		Engine.RunFrames(1);
		Input.SetMouse(false, tAt);
		// As the engine's event system does, a script's exception in a click is logged and the game goes on.
		try
		{
			if (tObj != null && tObj.activeInHierarchy)
			{
				Button tButton = tObj.GetComponent<Button>();
				if (tButton != null)
				{
					tButton.onClick.Invoke();
				}
				else
				{
					Toggle tToggle = tObj.GetComponent<Toggle>();
					tToggle.isOn = !tToggle.isOn;
				}
			}
		}
		catch (Exception tError)
		{
			Engine.Exceptions.Add(tError);
			Console.WriteLine(tError.GetType().FullName + ": " + tError.Message + "\n" + tError.StackTrace);
		}
		Engine.RunFrames(1);
		return "";
	}

	// The active button or toggle of that name: under the last opened screen's manager when one
	// is there, else the newest.
	GameObject Clickable(string pName)
	{
		if (mFocus == null || !mFocus.activeInHierarchy || mFocusScene != Engine.LoadedSceneName)
		{
			mFocus = null;
		}
		GameObject tFound = null;
		foreach (GameObject tObj in Engine.AllObjects())
		{
			if (tObj.name != pName || !tObj.activeInHierarchy
				|| (tObj.GetComponent<Button>() == null && tObj.GetComponent<Toggle>() == null))
			{
				continue;
			}
			if (tFound == null || mFocus == null || !IsUnder(tFound, mFocus) || IsUnder(tObj, mFocus))
			{
				tFound = tObj;
			}
		}
		return tFound;
	}

	static bool IsUnder(GameObject pObj, GameObject pParent)
	{
		for (Transform t = pObj.transform; t != null; t = t.parent)
		{
			if (t.gameObject == pParent)
			{
				return true;
			}
		}
		return false;
	}

	// A button takes a tap when it and its canvas groups are interactable and let taps through.
	static bool CanClick(GameObject pObj)
	{
		Button tButton = pObj.GetComponent<Button>();
		Toggle tToggle = pObj.GetComponent<Toggle>();
		if ((tButton != null && !tButton.interactable) || (tToggle != null && !tToggle.interactable))
		{
			return false;
		}
		for (Transform t = pObj.transform; t != null; t = t.parent)
		{
			CanvasGroup tGroup = t.GetComponent<CanvasGroup>();
			if (tGroup != null && (!tGroup.interactable || !tGroup.blocksRaycasts))
			{
				return false;
			}
		}
		return true;
	}

	// The texts of the GUI buttons drawn now (CheckBGMusic's numbered music buttons).
	static List<string> GUIButtons()
	{
		List<string> tTexts = new List<string>();
		foreach (GameObject tObj in Engine.AllObjects())
		{
			CheckBGMusic tMusic = tObj.GetComponent<CheckBGMusic>();
			if (tMusic != null && tObj.activeInHierarchy && tMusic.enabled)
			{
				for (int i = 0; i < tMusic._AudioClips.Length; i++)
				{
					tTexts.Add("" + i);
				}
			}
		}
		return tTexts;
	}
	#endregion

	#region Show
	string Show()
	{
		StringBuilder tOut = new StringBuilder();
		tOut.Append("scene " + Engine.LoadedSceneName + ", frame " + Engine.FrameCount
			+ (Time.timeScale == 0f ? ", time stopped" : ""));
		foreach (GameObject tObj in Engine.AllObjects())
		{
			if (!tObj.activeInHierarchy)
			{
				continue;
			}
			MonoBehaviour tScreen = (MonoBehaviour)tObj.GetComponent<GUIItemsManager>() ?? tObj.GetComponent<ItemsManager>();
			if (tScreen == null)
			{
				continue;
			}
			tOut.Append("\nscreen " + tObj.name + " (" + tScreen.GetType().Name + ")"
				+ (SceneKit.Animating(tObj.transform) ? ", animating" : ""));
			List<string> tTexts = new List<string>();
			List<string> tButtons = new List<string>();
			Collect(tObj.transform, tTexts, tButtons);
			if (tTexts.Count > 0)
			{
				tOut.Append("\n  texts: " + string.Join(" | ", tTexts));
			}
			if (tButtons.Count > 0)
			{
				tOut.Append("\n  buttons: " + string.Join(" ", tButtons));
			}
		}
		List<string> tGUI = GUIButtons();
		if (tGUI.Count > 0)
		{
			tOut.Append("\nGUI buttons: " + string.Join(" ", tGUI));
		}
		if (Engine.LoadedSceneName == "GameScene")
		{
			tOut.Append("\nrun: score " + GamePlayVariables._PlayerScore + ", coins " + GamePlayVariables._PlayerCoins
				+ ", state " + GameHandler.Instance._State);
		}
		tOut.Append("\ncoins " + PlayerPrefs.GetInt(CommonData._TotalCoins));
		return tOut.ToString();
	}

	// The active texts (not empty) and clickable buttons below pParent.
	static void Collect(Transform pParent, List<string> pTexts, List<string> pButtons)
	{
		for (int i = 0; i < pParent.childCount; i++)
		{
			GameObject tObj = pParent.GetChild(i).gameObject;
			if (!tObj.activeInHierarchy)
			{
				continue;
			}
			Text tText = tObj.GetComponent<Text>();
			if (tText != null && !string.IsNullOrEmpty(tText.text))
			{
				pTexts.Add(tText.name + "=\"" + tText.text.Replace("\n", "\\n") + "\"");
			}
			if ((tObj.GetComponent<Button>() != null || tObj.GetComponent<Toggle>() != null) && CanClick(tObj))
			{
				pButtons.Add(tObj.name);
			}
			Collect(tObj.transform, pTexts, pButtons);
		}
	}

	static string Prefs()
	{
		StringBuilder tOut = new StringBuilder();
		foreach (KeyValuePair<string, object> tPref in PlayerPrefs.All())
		{
			tOut.Append((tOut.Length > 0 ? "\n" : "") + tPref.Key + " = " + tPref.Value);
		}
		return tOut.ToString();
	}
	#endregion

	#region Open
	// Opens a screen of that class: a ScreenManager prefab through LoadGUIItemManager (after closing
	// the screens that manager has open), or a myScreenManager screen through LoadScreen (which
	// closes the one open there; an open screen stays as it is) after closing the ScreenManager
	// screens, so that the alternative set is not played under the other.
	string Open(string pClass)
	{
		Type tType = typeof(GUIItemsManager).Assembly.GetType(pClass);
		if (tType == null || !typeof(Component).IsAssignableFrom(tType))
		{
			return "no screen class " + pClass;
		}
		foreach (GameObject tObj in Engine.AllObjects())
		{
			ScreenManager tScreens = tObj.GetComponent<ScreenManager>();
			if (tScreens != null && tScreens._Screens != null)
			{
				foreach (GameObject tPrefab in tScreens._Screens)
				{
					if (tPrefab.GetComponent(tType) != null)
					{
						Close(tScreens);
						tScreens.LoadGUIItemManager(tPrefab.name);
						return Focus(tObj);
					}
				}
			}
			myScreenManager tItems = tObj.GetComponent<myScreenManager>();
			if (tItems != null && tItems.UIScreens != null)
			{
				foreach (GameObject tScreen in tItems.UIScreens)
				{
					if (tScreen.GetComponent(tType) != null)
					{
						if (tScreen.activeSelf)
						{
							return pClass + " is open";
						}
						foreach (GameObject tOther in Engine.AllObjects())
						{
							ScreenManager tOtherScreens = tOther.GetComponent<ScreenManager>();
							if (tOtherScreens != null)
							{
								Close(tOtherScreens);
							}
						}
						tItems.LoadScreen(tScreen.name);
						return Focus(tObj);
					}
				}
			}
		}
		return "no " + pClass + " screen in this scene";
	}

	// Closes the screens pScreens has open.
	static void Close(ScreenManager pScreens)
	{
		for (int i = pScreens.transform.childCount - 1; i >= 0; i--)
		{
			GameObject tOpen = pScreens.transform.GetChild(i).gameObject;
			if (tOpen.GetComponent<GUIItemsManager>() != null)
			{
				pScreens.CloseGUIItemManager(tOpen.name);
				UnityEngine.Object.Destroy(tOpen);
			}
		}
	}

	string Focus(GameObject pManager)
	{
		mFocus = pManager;
		mFocusScene = Engine.LoadedSceneName;
		Engine.RunFrames(1);
		return "";
	}
	#endregion
}

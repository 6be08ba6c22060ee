/*
 * Helpers the example's scene builders share (Loading, MainMenu, GameScene): plain objects, UI parts
 * (texts, images, buttons, toggles), screen roots, prefab assets and blank placeholders for
 * art and sound. Nothing is drawn: the parts only keep state for the game's scripts.
 *
 * Clicks: a GUIItem button (GuiButton) reports itself to the GUIItemsManager above it (GUIItem's own
 * wiring); an ItemsManager button (ItemButton) calls its screen's OnSelectedEvent with its own
 * GameObject through ClickToItemsManager, wired when the live copy wakes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
	// A new object under pParent (at the root when null).
	public static GameObject Obj(string pName, Transform pParent = null)
	{
		GameObject tObj = new GameObject(pName);
		if (pParent != null)
		{
			tObj.transform.SetParent(pParent, false);
		}
		return tObj;
	}

	public static GameObject Obj(string pName, GameObject pParent) { return Obj(pName, pParent == null ? null : pParent.transform); }

	// A UI object: a new object with a RectTransform.
	public static GameObject Ui(string pName, GameObject pParent)
	{
		GameObject tObj = Obj(pName, pParent);
		tObj.AddComponent<RectTransform>();
		return tObj;
	}

	// A new UI child holding one component T.
	public static T Add<T>(string pName, GameObject pParent) where T : Component
	{
		return Ui(pName, pParent).AddComponent<T>();
	}

	public static Text Text(string pName, GameObject pParent, string pText = "")
	{
		Text tText = Add<Text>(pName, pParent);
		tText.text = pText;
		return tText;
	}

	public static Image Image(string pName, GameObject pParent)
	{
		return Add<Image>(pName, pParent);
	}

	// A Button with its Image and nothing wired.
	public static Button Button(string pName, GameObject pParent)
	{
		GameObject tObj = Ui(pName, pParent);
		tObj.AddComponent<Image>();
		return tObj.AddComponent<Button>();
	}

	// A Button that is a plain GUIItem: its click reaches the GUIItemsManager above it.
	public static GUIItem GuiButton(string pName, GameObject pParent)
	{
		return Button(pName, pParent).gameObject.AddComponent<GUIItem>();
	}

	// A Button of an ItemsManager screen: its click calls pManager.OnSelectedEvent(its GameObject).
	public static Button ItemButton(string pName, GameObject pParent, ItemsManager pManager)
	{
		Button tButton = Button(pName, pParent);
		tButton.gameObject.AddComponent<ClickToItemsManager>()._Manager = pManager;
		return tButton;
	}

	// A Toggle with its Image.
	public static Toggle Toggle(string pName, GameObject pParent, bool pOn = false)
	{
		GameObject tObj = Ui(pName, pParent);
		tObj.AddComponent<Image>();
		Toggle tToggle = tObj.AddComponent<Toggle>();
		tToggle.isOn = pOn;
		return tToggle;
	}

	// A Toggle that is a GUIItemToggle: each change reaches the GUIItemsManager above it.
	public static GUIItemToggle GuiToggle(string pName, GameObject pParent, bool pOn = false)
	{
		return Toggle(pName, pParent, pOn).gameObject.AddComponent<GUIItemToggle>();
	}

	// A screen root: a UI object with a CanvasGroup and the screen's component T.
	public static T Screen<T>(string pName, GameObject pParent = null) where T : Component
	{
		GameObject tObj = Ui(pName, pParent);
		tObj.AddComponent<CanvasGroup>();
		return tObj.AddComponent<T>();
	}

	// Builds a prefab asset: objects made by pBuild are assets (no messages, not found), until copied.
	public static T Prefab<T>(Func<T> pBuild)
	{
		bool tWas = Engine.CreatingAssets;
		Engine.CreatingAssets = true;
		try
		{
			return pBuild();
		}
		finally
		{
			Engine.CreatingAssets = tWas;
		}
	}

	// A blank sound carrying only its name.
	public static AudioClip Clip(string pName)
	{
		return new AudioClip(pName);
	}

	public static ParticleSystem Particles(string pName, GameObject pParent)
	{
		return Obj(pName, pParent).AddComponent<ParticleSystem>();
	}

	// GuiButton for each name, under pParent; returns their objects in the same order.
	public static GameObject[] GuiButtons(GameObject pParent, params string[] pNames)
	{
		GameObject[] tObjs = new GameObject[pNames.Length];
		for (int i = 0; i < pNames.Length; i++)
		{
			tObjs[i] = GuiButton(pNames[i], pParent).gameObject;
		}
		return tObjs;
	}

	// ItemButton for each name, under pParent, wired to pManager.
	public static GameObject[] ItemButtons(GameObject pParent, ItemsManager pManager, params string[] pNames)
	{
		GameObject[] tObjs = new GameObject[pNames.Length];
		for (int i = 0; i < pNames.Length; i++)
		{
			tObjs[i] = ItemButton(pNames[i], pParent, pManager).gameObject;
		}
		return tObjs;
	}

	// Sets a field by name, also a private [SerializeField] one (as the engine's inspector would).
	public static void Set(object pTarget, string pField, object pValue)
	{
		System.Reflection.FieldInfo tField = null;
		for (Type t = pTarget.GetType(); tField == null && t != null; t = t.BaseType)
		{
			tField = t.GetField(pField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		}
		tField.SetValue(pTarget, pValue);
	}

	// A flat curve (0 everywhere): curve-driven parts keep still.
	public static AnimationCurve Flat()
	{
		return AnimationCurve.Linear(0, 0, 1, 0);
	}

	// An AnimationWithCurves on pObj that does not start by itself and moves nothing.
	public static AnimationWithCurves Curves(GameObject pObj)
	{
		AnimationWithCurves tAnim = pObj.AddComponent<AnimationWithCurves>();
		tAnim._SelfStart = false;
		tAnim._Xcurve = Flat();
		tAnim._Ycurve = Flat();
		tAnim._Zcurve = Flat();
		return tAnim;
	}

	// An AnimationWithCurves_UI on pObj (needs an Image) that does not start by itself.
	public static AnimationWithCurves_UI CurvesUI(GameObject pObj)
	{
		AnimationWithCurves_UI tAnim = pObj.AddComponent<AnimationWithCurves_UI>();
		tAnim._SelfStart = false;
		tAnim._Xcurve = Flat();
		tAnim._Ycurve = Flat();
		tAnim._Zcurve = Flat();
		return tAnim;
	}

	// Every clip name the scripts play, as CPlayList lists (music, then effects).
	public static readonly string[] MusicNames = { "BG_Music", "BG_Music_1", "BG_Music_2" };
	public static readonly string[] SFXNames = { "Button_Click", "FR_Collect_FireFly", "FR_Collect_PowerUp",
		"FR_CrashWithWings", "FR_Double_Jump", "FR_Jump", "FR_Laugh", "FR_Obstacle", "FR_Slide" };

	public static AudioClip[] Clips(string[] pNames)
	{
		AudioClip[] tClips = new AudioClip[pNames.Length];
		for (int i = 0; i < pNames.Length; i++)
		{
			tClips[i] = Clip(pNames[i]);
		}
		return tClips;
	}

	// The scene's CPlayList ("PlayList"): preloads every clip into CSoundManager's players.
	public static CPlayList PlayList()
	{
		CPlayList tList = Obj("PlayList").AddComponent<CPlayList>();
		tList._MusicList = Clips(MusicNames);
		tList._SFXList = Clips(SFXNames);
		return tList;
	}
}

// Wires a UI Button to a method of another object, as a click handler set in the engine's
// inspector: a click sends pMethod to _Target.
public class ClickToMessage : MonoBehaviour
{
	public GameObject _Target;
	public string _Method;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	void OnClick()
	{
		_Target.SendMessage(_Method);
	}
}

// Wires a UI Button of an ItemsManager screen to the screen: a click calls OnSelectedEvent with
// this GameObject.
public class ClickToItemsManager : MonoBehaviour
{
	public ItemsManager _Manager;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	void OnClick()
	{
		_Manager.OnSelectedEvent(gameObject);
	}
}

/*
 * Helpers the example's scene builders share (Loading, MainMenu, GameScene): plain objects, UI parts
 * (texts, images, buttons, toggles), screen roots, prefab assets and blank placeholders for
 * art and sound. Nothing is drawn: the parts only keep state for the game's scripts.
 *
 * Clicks: a GUIItem button (GuiButton) reports itself to the GUIItemsManager above it (GUIItem's own
 * wiring); an ItemsManager button (ItemButton) calls its screen's OnSelectedEvent with its own
 * GameObject through ClickToItemsManager, wired when the live copy wakes.
 *
 * Screens enter and leave: every button and every screen's background is a GUIItem that slides in
 * from below the screen and back out (SlideIn), which GUIItemsManager.BeginEntry and ItemsManager play.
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

	// A Button with its Image, an item of its screen that slides in and out; nothing wired.
	public static Button Button(string pName, GameObject pParent)
	{
		GameObject tObj = Ui(pName, pParent);
		tObj.AddComponent<Image>();
		Button tButton = tObj.AddComponent<Button>();
		Slide<GUIItem>(tObj);
		return tButton;
	}

	// A Button that is a plain GUIItem: its click reaches the GUIItemsManager above it.
	public static GUIItem GuiButton(string pName, GameObject pParent)
	{
		return Button(pName, pParent).GetComponent<GUIItem>();
	}

	// Makes pObj (a UI object with an Image) a GUIItem T of its screen that slides in and out.
	static T Slide<T>(GameObject pObj) where T : GUIItem
	{
		T tItem = pObj.AddComponent<T>();
		pObj.AddComponent<SlideIn>();
		return tItem;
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

	// A Toggle that is a GUIItemToggle: each change reaches the GUIItemsManager above it; it slides
	// in and out with its screen.
	public static GUIItemToggle GuiToggle(string pName, GameObject pParent, bool pOn = false)
	{
		return Slide<GUIItemToggle>(Toggle(pName, pParent, pOn).gameObject);
	}

	// A screen root: a UI object with a CanvasGroup, the screen's component T and its "Background"
	// image, which slides in and out with the screen.
	public static T Screen<T>(string pName, GameObject pParent = null) where T : Component
	{
		GameObject tObj = Ui(pName, pParent);
		tObj.AddComponent<CanvasGroup>();
		T tScreen = tObj.AddComponent<T>();
		Slide<GUIItem>(Image("Background", tObj).gameObject);
		return tScreen;
	}

	// Sets the entry and exit times of the sliding items directly below pScreen.
	public static void SlideTimes(GameObject pScreen, float pEntry, float pExit)
	{
		foreach (Transform tItem in pScreen.transform)
		{
			SlideIn tSlide = tItem.GetComponent<SlideIn>();
			if (tSlide != null)
			{
				tSlide._EntryTime = pEntry;
				tSlide._ExitTime = pExit;
			}
		}
	}

	// Whether the screen of pObj (the nearest GUIItemsManager or ItemsManager on it or above it) is
	// entering or leaving.
	public static bool Animating(Transform pObj)
	{
		for (Transform t = pObj; t != null; t = t.parent)
		{
			GUIItemsManager tGUIScreen = t.GetComponent<GUIItemsManager>();
			if (tGUIScreen != null)
			{
				return tGUIScreen.IsAnimating;
			}
			ItemsManager tScreen = t.GetComponent<ItemsManager>();
			if (tScreen != null)
			{
				return tScreen.State == eUI_ITEMS_MANAGER_STATE.Animating;
			}
		}
		return false;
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

	// A curve from 0 up to pTop and back to 0 over pTime seconds: added to a start value, it ends there.
	public static AnimationCurve Pulse(float pTop, float pTime)
	{
		return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(pTime * 0.5f, pTop), new Keyframe(pTime, 0f));
	}

	// An AnimationWithCurves on pObj that does not start by itself and changes pProperty by pCurve on
	// each axis.
	public static AnimationWithCurves Curves(GameObject pObj, eProperty pProperty, AnimationCurve pCurve)
	{
		AnimationWithCurves tAnim = pObj.AddComponent<AnimationWithCurves>();
		tAnim._SelfStart = false;
		tAnim._ModifyProperty = pProperty;
		tAnim._Xcurve = pCurve;
		tAnim._Ycurve = pCurve;
		tAnim._Zcurve = pCurve;
		return tAnim;
	}

	// An AnimationWithCurves_UI on pObj (needs an Image) that does not start by itself and changes
	// pProperty by pCurve on each axis.
	public static AnimationWithCurves_UI CurvesUI(GameObject pObj, eProperty_UI pProperty, AnimationCurve pCurve)
	{
		AnimationWithCurves_UI tAnim = pObj.AddComponent<AnimationWithCurves_UI>();
		tAnim._SelfStart = false;
		tAnim._ModifyProperty = pProperty;
		tAnim._Xcurve = pCurve;
		tAnim._Ycurve = pCurve;
		tAnim._Zcurve = pCurve;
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

// An item of a screen that enters from below the screen and leaves the same way, as a screen's items
// are set up in the engine's editor. When it first wakes, where its screen has laid it out, it gets a
// GUIAnimator and records that place as its Entry state and the place one screen height lower as its
// Exit state (SetAnimationStateWithType records the layout, as the editor does), each played over
// its time. It then waits below for its screen's entry; an item that wakes while its screen is not
// entering (a screen that plays no entry, a part shown later) goes to its place at once.
public class SlideIn : MonoBehaviour
{
	public float _EntryTime = 0.3f;
	public float _ExitTime = 0.3f;

	void Awake()
	{
		GUIAnimator tAnimator = gameObject.AddComponent<GUIAnimator>();
		tAnimator.SetAnimationStateWithType(eAnimatedStateType.Entry);
		transform.localPosition += new Vector3(0f, -Screen.height, 0f);
		tAnimator.SetAnimationStateWithType(eAnimatedStateType.Exit);
		tAnimator.GetAnimationStateWithType(eAnimatedStateType.Entry)._AnimationTime = _EntryTime;
		tAnimator.GetAnimationStateWithType(eAnimatedStateType.Exit)._AnimationTime = _ExitTime;
	}

	void Start()
	{
		if (!SceneKit.Animating(transform))
		{
			GetComponent<GUIAnimator>().LoadAnimationStateWithType(eAnimatedStateType.Entry);
		}
	}
}

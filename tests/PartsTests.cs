// The parts without a screen of their own, run as their users run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CJSON;
using TorlaDex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// Records every notification as "key=value", in the order received.
	/// </summary>
	class Waiter : CRegisterObserverInterface
	{
		public List<string> Got = new List<string>();
		public void ObjectDidRegister(string pKey, object pValue) { Got.Add(pKey + "=" + pValue); }
	}

	[Fact]
	public void RegisterAnswersEachWaiterOncePerKey()
	{
		CRegister tRegister = CRegister.Instance;
		// The register is a shared instance, so it is cleared first to drop entries left by other
		// tests.
		tRegister.ClearRegister();
		Waiter tA = new Waiter(), tB = new Waiter();
		tRegister.AddToRegister("k1", 1);
		// A key that is already registered answers the waiter at once.
		tRegister.GetFromRegisterWhenAvailable("k1", tA, "a");
		Assert.Equal(new[] { "k1=1" }, tA.Got);
		tRegister.GetFromRegisterWhenAvailable("k2", tA, "a");
		tRegister.GetFromRegisterWhenAvailable("k2", tB, "b");
		// Waiting twice for the same key with the same observer throws.
		Assert.Throws<ArgumentException>(() => tRegister.GetFromRegisterWhenAvailable("k2", tB, "b"));
		tRegister.GetFromRegisterWhenAvailable("k3", tB, "b");
		// B is taken off every list it waits on, k2 and k3 alike, so it never hears either.
		tRegister.RemoveObserverFromWaitingLists(tB);
		// A hears k2 only at its first publication. After removal and re-adding, A is not called
		// again, so each wait is answered once.
		tRegister.AddToRegister("k2", 2);
		tRegister.RemoveFromRegister("k2");
		tRegister.AddToRegister("k2", 3);
		tRegister.AddToRegister("k3", 3);
		Assert.Equal(new[] { "k1=1", "k2=2" }, tA.Got);
		Assert.Empty(tB.Got);
		// ClearRegister empties both: k1 may be published again, and k4's waiter is forgotten.
		tRegister.GetFromRegisterWhenAvailable("k4", tA, "a");
		tRegister.ClearRegister();
		tRegister.AddToRegister("k1", 5);
		tRegister.AddToRegister("k4", 4);
		// Still 2 entries: neither k1 nor k4 reaches A after the clear.
		Assert.Equal(2, tA.Got.Count);
	}

	[Fact]
	public void JsonEncodeDecodeRoundTrip()
	{
		// A mix of an escaped string, an int, a float, a bool, and a list holding a long, a bool
		// and a nested dictionary.
		Dictionary<string, object> tData = new Dictionary<string, object> {
			{ "name", "Fay \"the\" runner" }, { "coins", 7 }, { "speed", 2.5f }, { "alive", true },
			{ "list", new ArrayList { "a", 3L, false, new Dictionary<string, object> { { "x", 1 } } } } };
		string tJson = JSONObjectExt.encode(tData);
		JSONObject tBack = JSONObjectExt.decode(tJson);
		Assert.Equal("Fay \"the\" runner", tBack.GetField("name").str);
		// The int comes back as a JSON number.
		Assert.Equal(JSONObject.Type.NUMBER, tBack.GetField("coins").type);
		Assert.True(tBack.GetField("coins").n == 7 && tBack.GetField("speed").n == 2.5 && tBack.GetField("alive").b);
		List<JSONObject> tList = tBack.GetField("list").list;
		Assert.True(tList[0].str == "a" && tList[1].n == 3 && !tList[2].b && tList[3].GetField("x").n == 1);
		// Printing the decoded object reproduces the encoded text character for character.
		Assert.Equal(tJson, tBack.print());
		// A top-level value of an unsupported type converts to null, so printing it throws.
		Assert.Throws<NullReferenceException>(() => JSONObjectExt.encode(new List<int> { 1 }));
	}

	/// <summary>
	/// Builds a UI object. A null parent leaves it at the scene root. With a parent,
	/// `SetParent(..., false)` keeps its local values.
	/// </summary>
	static GameObject Ui(string pName, Transform pParent)
	{
		GameObject tObj = new GameObject(pName);
		tObj.AddComponent<RectTransform>();
		if (pParent != null) tObj.transform.SetParent(pParent, false);
		tObj.AddComponent<Image>();
		return tObj;
	}

	// Captures the Entry state from the current layout and sets its time and delay.
	static GUIAnimationState Entry(GUIAnimator pAnimator, float pTime, float pDelay)
	{
		pAnimator.SetAnimationStateWithType(eAnimatedStateType.Entry);
		// Reads back the state that was just captured. The time and delay set on it are what later
		// animation uses.
		GUIAnimationState tState = pAnimator.GetAnimationStateWithType(eAnimatedStateType.Entry);
		tState._AnimationTime = pTime;
		tState._Delay = pDelay;
		return tState;
	}

	[Fact]
	public void GuiAnimatorTweensPanelsAndItemsToTheirStates()
	{
		Harness.Fresh();
		// Hierarchy: Screen holds Panel, which holds A and B. Only A has a Button.
		GUIItemsManager tScreen = new GameObject("Screen").AddComponent<GUIItemsManager>();
		GameObject tPanel = Ui("Panel", tScreen.transform);
		GameObject tA = Ui("A", tPanel.transform), tB = Ui("B", tPanel.transform);
		RectTransform tRectA = tA.GetComponent<RectTransform>();
		Button tButton = tA.AddComponent<Button>();
		GUIItem tItemA = tA.AddComponent<GUIItem>();
		GUIAnimator tAnimA = tA.AddComponent<GUIAnimator>();
		tB.AddComponent<GUIItem>();
		GUIAnimator tAnimB = tB.AddComponent<GUIAnimator>();
		GUIItemPanel tItemPanel = tPanel.AddComponent<GUIItemPanel>();
		GUIAnimator tAnimPanel = tPanel.AddComponent<GUIAnimator>();
		// A moves after a delay, eased by its curve; B scales for longest; the panel turns red.
		GUIAnimationState tStateA = Entry(tAnimA, 0.2f, 0.1f);
		tStateA._Position = new Vector3(100f, 0f, 0f);
		tStateA._Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.8f), new Keyframe(1f, 1f));
		Entry(tAnimB, 0.4f, 0f)._Scale = new Vector3(2f, 2f, 2f);
		Entry(tAnimPanel, 0.1f, 0f)._Color = Color.red;

		int tDone = 0;
		tScreen.BeginEntry(() => tDone++);
		// After 4 frames A's 0.1 s delay is still running, so it has not moved.
		Engine.RunFrames(4);
		Assert.Equal(0f, tRectA.anchoredPosition3D.x);
		Engine.RunFrames(6);
		// 80 is 100 times the curve's middle key 0.8. A reaches it halfway through its 0.2 s,
		// after the delay.
		Assert.Equal(80f, tRectA.anchoredPosition3D.x, 0);
		tA.GetComponent<Image>().color = Color.black;	// A has no colour tween to undo this
		Engine.RunFrames(6);
		// B's 0.4 s scale is still running, so the screen is still animating.
		Assert.True(tScreen.IsAnimating);
		Engine.RunFrames(6);
		// Everything has finished, and the entry callback has run exactly once.
		Assert.True(!tScreen.IsAnimating && tDone == 1);
		Assert.Equal(new Vector3(100f, 0f, 0f), tRectA.anchoredPosition3D);
		Assert.True(tB.transform.localScale.x == 2f && tPanel.GetComponent<Image>().color == Color.red && tA.GetComponent<Image>().color == Color.black);
		// Disabling the screen also makes A's button non-interactable.
		tScreen.SetEnable(false);
		Assert.False(tButton.interactable);

		// Set appends a state from the layout; Load snaps to a state.
		tRectA.anchoredPosition3D = new Vector3(0f, 60f, 0f);
		// The Exit state is appended after Entry, at index 1, and records the current y of 60.
		tAnimA.SetAnimationStateWithType(eAnimatedStateType.Exit);
		Assert.Equal(60f, tAnimA._GUIAnimationState[1]._Position.y);
		tAnimA._GUIAnimationState[1]._AnimationTime = 0.2f;
		// Loading Entry snaps A back to its Entry position and to white, the colour captured with
		// that state.
		tItemPanel.LoadAnimationStateType(eAnimatedStateType.Entry);
		Assert.Equal(new Vector3(100f, 0f, 0f), tRectA.anchoredPosition3D);
		Assert.Equal(Color.white, tA.GetComponent<Image>().color);

		// The panel counts its own animation and its children's. A second call interrupts the first.
		int tFirst = 0, tSecond = 0;
		// The panel reports 3 animations: its own, A's and B's.
		Assert.Equal(3, tItemPanel.AnimateToState(eAnimatedStateType.Entry, () => { }, false));
		Assert.Equal(1, tItemA.AnimateToState(eAnimatedStateType.Exit, () => tFirst++, false));
		Engine.RunFrames(3);
		// The direct call with true interrupts A's Exit. The Exit callback never runs, the new one
		// runs once, and A ends at its Entry position.
		Assert.True(tAnimA.AnimateToState(eAnimatedStateType.Entry, () => tSecond++, true));
		Engine.RunFrames(30);
		Assert.True(tFirst == 0 && tSecond == 1);
		Assert.Equal(new Vector3(100f, 0f, 0f), tRectA.anchoredPosition3D);

		tAnimA.RemoveAnimationState(eAnimatedStateType.Entry);
		Assert.Equal(eAnimatedStateType.Exit, Assert.Single(tAnimA._GUIAnimationState)._AnimatedStateType);
		tAnimA.ClearAllAnimationState();
		Assert.Empty(tAnimA._GUIAnimationState);
		// With no state of the type left, 0 animations start. A null callback is accepted.
		Assert.Equal(0, tItemA.AnimateToState(eAnimatedStateType.Exit, null, false));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SoundPlaysByNameAndKeepsVolumeAndMuteInPrefs()
	{
		Harness.Fresh();
		// Set before `Program.Start`, so the sound players start with music at half volume and
		// effects muted.
		PlayerPrefs.SetFloat(CommonData._BGVolume, 0.5f);
		PlayerPrefs.SetInt(CommonData._FXVolume + "Mute", 1);
		Commands tCommands = Program.Start();
		CSoundManager tSound = CSoundManager.Instance;
		AudioSource tMusic = tSound.MusicPlayer.GetComponent<AudioSource>(), tSfx = tSound.SFXPlayer.GetComponent<AudioSource>();
		// Music plays BG_Music on a loop, and the effects player does not loop.
		Assert.True(tMusic.clip.name == "BG_Music" && tMusic.isPlaying && tMusic.loop && !tSfx.loop);
		Assert.True(tMusic.volume == 0.5f && tSfx.mute && !tMusic.mute);
		tCommands.Run("click CoinBtn");
		// A button click plays Button_Click as a one-shot on the effects player.
		Assert.Equal("Button_Click", tSfx.lastOneShot.name);
		// Volume and mute set through the music player are written to prefs under `_BGVolume` and
		// `_BGVolume + "Mute"`, as well as applied to the source.
		tSound.MusicPlayer.Volume = 0.25f;
		tSound.MusicPlayer.Mute = true;
		Assert.True(PlayerPrefs.GetFloat(CommonData._BGVolume) == 0.25f && PlayerPrefs.GetInt(CommonData._BGVolume + "Mute") == 1);
		Assert.True(tMusic.mute && tMusic.volume == 0.25f);
		// Pitch is applied to both players.
		tSound.Pitch = 1.5f;
		Assert.True(tMusic.pitch == 1.5f && tSfx.pitch == 1.5f);
		tSound.OnPause();
		Assert.False(tMusic.isPlaying);
		tSound.OnResume();
		Assert.True(tMusic.isPlaying);
		tSound.OnStop();
		Assert.False(tMusic.isPlaying);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void OneDayHandlerSavesTheStartAndTellsDaysAndHours()
	{
		TextWriter tOut = Console.Out;
		StringWriter tLog = new StringWriter();
		// Console output is buffered so the handler's messages can be checked. It is restored in
		// finally.
		Console.SetOut(tLog);
		try
		{
			Harness.StartGame();
			OneDayAchievementHandler tHandler = OneDayAchievementHandler.instance;
			// The start writes FreeCoinTime as a `DateTime.Parse`-readable string within the last
			// minute.
			Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("FreeCoinTime"))).TotalSeconds < 60);
			Assert.Equal(PlayerPrefs.GetString("StartTime"), PlayerPrefs.GetString("FreeCoinTime"));
			// On the first start it is not the same day, and the hours until the next day are 0.
			Assert.True(!tHandler._bIsSameDay && tHandler._tsNextDay == 0);
			Assert.Contains("Welcome again next day", tLog.ToString());
			Assert.Contains("less than 24 hours and the difference is 0", tLog.ToString());
			// The next start: the day ended today, the free coins were taken 30 hours ago.
			tHandler.InitialiseEndTime();
			// Stored 30 hours back, so after the reload `_tsNextDay` reads 30.
			PlayerPrefs.SetString("FreeCoinTime", DateTime.Now.AddHours(-30).ToString());
			Application.LoadLevel("MainMenu");
			Engine.RunFrames(2);
			// The handler is read again after the scene load rather than reusing the earlier
			// reference.
			tHandler = OneDayAchievementHandler.instance;
			Assert.True(tHandler._bIsSameDay && tHandler._tsNextDay == 30);
			Assert.Contains("SameDay", tLog.ToString());
			Assert.Contains("Welcome again after 24 hours", tLog.ToString());
		}
		finally
		{
			Console.SetOut(tOut);
		}
		// Checked after the console is restored, so any failure message prints normally.
		Assert.Empty(Engine.Exceptions);
	}

	static GameObject At(string pName, Vector3 pAt, string pTag = null)
	{
		GameObject tObj = new GameObject(pName);
		tObj.transform.position = pAt;
		if (pTag != null) tObj.tag = pTag;
		return tObj;
	}

	static GameObject Box(string pName, Vector3 pAt, string pTag = null)
	{
		// `GameScene.Box` is called with Vector3.zero and Vector3.one.
		GameObject tObj = At(pName, pAt, pTag);
		GameScene.Box(tObj, Vector3.zero, Vector3.one);
		return tObj;
	}

	[Fact]
	public void MagnetPullsCoinsForItsTimeAndMusicButtonsPlayTheirClip()
	{
		Commands tCommands = Harness.StartGame();
		// Music button 1 plays BG_Music_1 on the CheckBGMusic source.
		tCommands.Run("click 1");
		AudioSource tSource = GameObject.Find("CheckBGMusic").GetComponent<AudioSource>();
		Assert.True(tSource.clip.name == "BG_Music_1" && tSource.isPlaying);

		GameObject tMagnet = At("Magnet", Vector3.zero);
		tMagnet.AddComponent<Rigidbody>();
		GameScene.Box(tMagnet, Vector3.zero, new Vector3(10f, 10f, 10f), true);
		PlayerMagnet tPull = tMagnet.AddComponent<PlayerMagnet>();
		GameObject tEarly = Box("Early", new Vector3(-3f, 0f, 0f), "Coin");		// inside before the pull began
		// One frame with the early coin already inside, before the pull begins.
		Engine.RunFrames(1);
		tPull.BeginWith(1f, 1f);
		// Both are created after `BeginWith`. Only the Coin-tagged one is pulled.
		GameObject tCoin = Box("Coin", new Vector3(2f, 0f, 0f), "Coin"), tRock = Box("Rock", new Vector3(0f, 2f, 0f));
		Engine.RunFrames(25);
		// The coin starting at x 2 is at 1.5 after 25 frames and at 1 after 100. The untagged rock
		// and the earlier coin do not move.
		Assert.Equal(1.5f, tCoin.transform.position.x, 1);
		Engine.RunFrames(75);
		Assert.Equal(1f, tCoin.transform.position.x, 1);
		Assert.Equal(new Vector3(0f, 2f, 0f), tRock.transform.position);
		Assert.Equal(new Vector3(-3f, 0f, 0f), tEarly.transform.position);
		Assert.Empty(Engine.Exceptions);
	}

	static void Near(Vector3 pExpected, Vector3 pActual)
	{
		// Vectors within 0.15 of each other count as equal, and the message shows both.
		Assert.True(Vector3.Distance(pExpected, pActual) < 0.15f, "expected " + pExpected + ", got " + pActual);
	}

	[Fact]
	public void CurveAnimationsMoveWhatTheyNameByTheirCurves()
	{
		Harness.Fresh();
		// Time scale 1 keeps the curve time equal to elapsed time.
		AnimationStateController._TimeScale = 1f;
		// Constant curves: y reads 1 and z reads 0 at every time.
		AnimationCurve tOne = new AnimationCurve(new Keyframe(0f, 1f)), tZero = new AnimationCurve(new Keyframe(0f, 0f));
		Transform[] t3D = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			AnimationWithCurves tAnim = At("Curves" + i, new Vector3(1f, 2f, 3f)).AddComponent<AnimationWithCurves>();
			// Casting 0, 1 and 2 gives the three properties that the assertions show as position,
			// rotation and scale.
			tAnim._ModifyProperty = (eProperty)i;
			tAnim._Xcurve = AnimationCurve.Linear(0f, 0f, 2f, 10f);
			tAnim._Ycurve = tOne;
			tAnim._Zcurve = tZero;
			t3D[i] = tAnim.transform;
		}
		Image[] tUI = new Image[3];
		eProperty_UI[] tProperties = { eProperty_UI.FillAmount, eProperty_UI.color, eProperty_UI.Alpha };
		for (int i = 0; i < 3; i++)
		{
			tUI[i] = Ui("CurvesUI" + i, null).GetComponent<Image>();
			tUI[i].color = new Color(0.2f, 0.2f, 0.2f, 0.4f);
			tUI[i].fillAmount = 0.2f;
			AnimationWithCurves_UI tAnim = tUI[i].gameObject.AddComponent<AnimationWithCurves_UI>();
			tAnim._ModifyProperty = tProperties[i];
			tAnim._Xcurve = AnimationCurve.Linear(0f, 0f, 2f, 1f);
			tAnim._Ycurve = tOne;
			tAnim._Zcurve = tZero;
		}
		// The x curves have reached their 1 s values: 5 for the 3D objects and 0.5 for the UI.
		Engine.RunFrames(50);
		// Position adds (5, 1, 0) to its start (1, 2, 3), giving (6, 3, 3). Rotation is set
		// directly to (5, 1, 0). Scale adds (5, 1, 0) to (1, 1, 1), giving (6, 2, 1).
		Near(new Vector3(6f, 3f, 3f), t3D[0].position);
		Near(new Vector3(5f, 1f, 0f), t3D[1].eulerAngles);
		Near(new Vector3(6f, 2f, 1f), t3D[2].localScale);
		// Fill adds 0.5 to 0.2. The colour case sets r, g and b to (0.5, 1, 0) and keeps alpha at
		// 0.4. The alpha case sets alpha to 0.5 and leaves r at 0.2.
		Assert.Equal(0.7f, tUI[0].fillAmount, 1);
		Near(new Vector3(0.5f, 1f, 0f), new Vector3(tUI[1].color.r, tUI[1].color.g, tUI[1].color.b));
		Assert.True(tUI[1].color.a == 0.4f && tUI[2].color.r == 0.2f);
		Assert.Equal(0.5f, tUI[2].color.a, 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ColorRandomizerTintsFogAndCamera()
	{
		Harness.Fresh();
		// A fixed seed makes the starting colour repeatable.
		UnityEngine.Random.InitState(3);
		Camera tBack = new GameObject("BGCam").AddComponent<Camera>();
		tBack.gameObject.AddComponent<ColorRandomizer>()._BGCam = tBack;
		Engine.RunFrames(1);
		// It starts on one of its five colours and moves on.
		Color tStart = tBack.backgroundColor;
		// The expected colours are given in 0–255 and divided down to 0–1.
		Color[] tPalette = { new Color(236, 137, 158) / 255, new Color(157, 104, 138) / 255, new Color(74, 168, 161) / 255, new Color(151, 91, 113) / 255, new Color(219, 145, 87) / 255 };
		Assert.Contains(tPalette, c => Mathf.Abs(c.r - tStart.r) + Mathf.Abs(c.g - tStart.g) + Mathf.Abs(c.b - tStart.b) < 0.03f);
		Engine.RunFrames(150);
		// After 150 frames the colour has moved off its start, and the fog colour matches the
		// camera background.
		Assert.True(RenderSettings.fogColor == tBack.backgroundColor && tStart != tBack.backgroundColor);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RunFogChangesBySetsAndThePlayersShadowLiesOnTheGround()
	{
		Commands tCommands = Harness.StartGame();
		PlayerPrefs.SetInt(CommonData._Tutorial, 0);
		tCommands.Run("click PlayBtn");
		// A longer limit of 400 is allowed for the scene load.
		Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "GameScene", 400));
		Engine.RunFrames(50);
		// The camera's sequence set: from fog 10 to 90 toward 20 to 80 (colour r 0.1 to 0.2) in 10 s.
		Camera tCamera = Camera.main;
		// After 50 frames, values one tenth of the way along give start 11 and end 89, with r at
		// 0.11.
		Near(new Vector3(11f, 89f, 0.11f), new Vector3(RenderSettings.fogStartDistance, RenderSettings.fogEndDistance, tCamera.backgroundColor.r));
		Assert.Equal(RenderSettings.fogColor, tCamera.backgroundColor);
		FogAnimator tFog = tCamera.GetComponent<FogAnimator>();
		// The sets are replaced by the first set plus "Night", which holds one 0.5 s animation to
		// start 5, end 50 and a clear colour.
		tFog._FogAnimationSet = new FogAnimationSet[] { tFog._FogAnimationSet[0], new FogAnimationSet { _Name = "Night", _Type = eFogAnimationType.Random_Change,
			_Animations = new FogAnimation[] { new FogAnimation { _FogColor = Color.clear, _FogStart = 5f, _FogEnd = 50f, _Duration = 0.5f } } } };
		tFog.DoFogAnimation("Night");
		Engine.RunFrames(30);
		// 30 frames later the Night values are reached, with the background r at 0.
		Near(new Vector3(5f, 50f, 0f), new Vector3(RenderSettings.fogStartDistance, RenderSettings.fogEndDistance, tCamera.backgroundColor.r));

		Transform tPlayer = GamePlayVariables._Player.transform;
		GameObject tShadow = GameObject.Find("BlobShadow(Clone)");
		// The shadow sits 0.2 above the ground, directly under the player.
		Near(new Vector3(tPlayer.position.x, 0.2f, tPlayer.position.z), tShadow.transform.position);
		tPlayer.position = new Vector3(0f, 30f, tPlayer.position.z);		// nothing below within reach
		Engine.RunFrames(1);
		Assert.False(tShadow.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CanvasGroupFadesAfterItsDelayThenHidesAndCallsBack()
	{
		Harness.Fresh();
		GameObject tObj = new GameObject("Fading");
		// The object is inactive while being configured. Activating it at 710 starts the fade with
		// these settings in place.
		tObj.SetActive(false);
		CanvasGroup tGroup = tObj.AddComponent<CanvasGroup>();
		GradualFadeCanvasGroup tFade = tObj.AddComponent<GradualFadeCanvasGroup>();
		tFade._Delay = 0.5f;
		tFade._FadeSpeed = 2f;
		tFade._DeactiateAfterFade = true;
		int tCalls = 0;
		tFade.OnCallBack = () => tCalls++;
		tObj.SetActive(true);
		Engine.RunFrames(20);
		// After 20 frames the 0.5 s delay is still running, so alpha is unchanged.
		Assert.Equal(1f, tGroup.alpha);
		Engine.RunFrames(15);
		Assert.InRange(tGroup.alpha, 0.1f, 0.9f);
		Engine.RunFrames(25);
		// After 60 frames alpha is 0, the object is deactivated and the callback has run exactly
		// once.
		Assert.True(tGroup.alpha == 0f && !tObj.activeSelf && tCalls == 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PanelScrollingSettlesOnTheSwipedPage()
	{
		Harness.Fresh();
		PanelScrolling tScroll = Ui("Strip", null).AddComponent<PanelScrolling>();
		tScroll.ContentRect = Ui("Content", tScroll.transform).GetComponent<RectTransform>();
		Engine.RunFrames(1);
		// The first left swipe settles at x 400 and the second at -400. The right swipe returns to
		// 400, and a swipe at height 600 leaves it there.
		Assert.Equal(400f, Swipe(600f, 500f, 200f), 0);		// left: the next page
		Assert.Equal(-400f, Swipe(600f, 500f, 200f), 0);
		Assert.Equal(400f, Swipe(500f, 600f, 200f), 0);		// right: the page before
		Assert.Equal(400f, Swipe(600f, 500f, 600f), 0);		// above the swipe band: ignored
		Assert.Empty(Engine.Exceptions);
	}

	static float Swipe(float pFromX, float pToX, float pY)
	{
		// Press at the start point, release at the end point one frame later, then 100 frames to
		// settle. Content is looked up by name.
		Input.SetMouse(true, new Vector3(pFromX, pY, 0f));
		Engine.RunFrames(1);
		Input.SetMouse(false, new Vector3(pToX, pY, 0f));
		Engine.RunFrames(100);
		return GameObject.Find("Content").transform.localPosition.x;
	}

	[Fact]
	public void MoversTurnAndTravelWhileSeen()
	{
		Harness.Fresh();
		// The MainCamera tag makes this the camera the movers are checked against.
		At("Main Camera", new Vector3(0f, 0f, -10f), "MainCamera").AddComponent<Camera>();
		GameObject tMover = At("Mover", Vector3.zero);
		// Parented with its world position kept, so the mover starts at the origin.
		tMover.transform.SetParent(At("Parent", Vector3.zero).transform, true);
		tMover.AddComponent<MeshRenderer>();
		tMover.AddComponent<ObjectMove>()._MoveVector = new Vector3(0f, 0f, -10f);
		GameObject tCoin = At("Coin", new Vector3(0f, 0f, 5f));
		tCoin.AddComponent<MeshRenderer>();
		Coin tSpin = tCoin.AddComponent<Coin>();
		Engine.RunFrames(30);
		Assert.Null(tMover.transform.parent);
		// After 30 frames the mover has left its parent and reached z -6, and the coin has turned
		// 30°.
		Assert.Equal(-6f, tMover.transform.position.z, 1);
		Assert.Equal(30f, tCoin.transform.eulerAngles.y, 0);
		// Behind the camera: the mover is destroyed, the coin stops turning.
		tCoin.transform.position = new Vector3(0f, 0f, -20f);
		Engine.RunFrames(30);
		// A mover is destroyed once behind the camera, so Unity's null check compares it as null.
		// The coin's spin is disabled and it turned only one more degree.
		Assert.True(tMover == null && !tSpin.enabled);
		Assert.Equal(31f, tCoin.transform.eulerAngles.y, 0);
		Assert.Empty(Engine.Exceptions);
	}
}

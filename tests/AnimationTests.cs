// Curve and GUI animations, the credits pages and the fading hint, run as the game runs them.
using UnityEngine;
using Xunit;

/// <summary>
/// Components are added by hand or found in the running game, then driven by engine frames and
/// checked afterwards.
/// </summary>
public class AnimationTests
{
	#region 1 AnimationWithCurves_UI without an Image
	[Fact]
	public void CurvesMoveARectTransformThatHasNoImage()
	{
		Harness.Fresh();
		GameObject tObj = new GameObject("Moving");
		RectTransform tRect = tObj.AddComponent<RectTransform>();
		// The object has a RectTransform but no Image, and the curve animation must still move it.
		AnimationWithCurves_UI tAnim = tObj.AddComponent<AnimationWithCurves_UI>();
		tAnim._ModifyProperty = eProperty_UI.Position;
		// The same linear curve, from 0 to 10 over one second, drives all three axes.
		tAnim._Xcurve = tAnim._Ycurve = tAnim._Zcurve = AnimationCurve.Linear(0f, 0f, 1f, 10f);
		Engine.RunFrames(60);
		Assert.Empty(Engine.Exceptions);
		// 60 frames run past the curve's end, so x has reached 10 to one decimal place.
		Assert.Equal(10f, tRect.anchoredPosition3D.x, 1);
	}
	#endregion

	#region 3 GUIAnimator: a callback that chains the next animation
	[Fact]
	public void AnItemsCompletionCallbackChainsItsNextAnimation()
	{
		Harness.StartGame();
		GUIItem tPlay = GameObject.Find("PlayBtn").GetComponent<GUIItem>();
		Vector3 tPlace = tPlay.transform.localPosition;
		int tDone = 0;
		// The exit's completion callback starts the entry animation, and the entry's own callback
		// counts how often it runs.
		tPlay.AnimateToState(eAnimatedStateType.Exit, () => tPlay.AnimateToState(eAnimatedStateType.Entry, () => tDone++, false), false);
		Engine.RunFrames(50);
		Assert.Equal(1, tDone);
		// After both animations the button is back at its starting place, and the chained callback
		// ran exactly once.
		Assert.Equal(tPlace, tPlay.transform.localPosition);
	}
	#endregion

	#region 5, 15 PanelScrolling (the credits pages)
	static Transform Credits(Commands pCommands)
	{
		pCommands.Run("click InfoBtn");
		// The info button opens the credits. The extra 100 frames let their opening settle before
		// the content is returned.
		Assert.True(Harness.RunUntil(() => Harness.Live<PanelScrolling>() != null, 100));
		Engine.RunFrames(100);
		return Harness.Live<PanelScrolling>().ContentRect.transform;
	}

	[Fact]
	public void CreditsOpenOnTheirFirstPage()
	{
		Assert.Equal(1400f, Credits(Harness.StartGame()).localPosition.x, 0);
	}

	[Fact]
	public void ATapAboveTheSwipeBandLetsThePagesSettle()
	{
		Commands tCommands = Harness.StartGame();
		Transform tContent = Credits(tCommands);
		// This leftward drag starts the pages moving. The tap at y 600 lies above the swipe band.
		tCommands.Run("swipe 700 200 500 200");
		tCommands.Run("tap 640 600");
		Engine.RunFrames(100);
		// The pages settle one page further on, at x 400.
		Assert.Equal(400f, tContent.localPosition.x, 0);
	}
	#endregion

	#region 13 TextFadeAnimation shown again
	[Fact]
	public void TheFirefliesHintFadesEachTimeItShows()
	{
		Commands tCommands = Harness.StartGame();
		tCommands.Run("click PlayBtn");
		tCommands.Run("frames 300");
		// The four swipes go up, down, left and right. Each is followed by 100 frames, so the run
		// gets past the matching hint.
		foreach (string tSwipe in new[] { "640 200 640 500", "640 500 640 200", "640 300 340 300", "340 300 640 300" })
		{
			tCommands.Run("swipe " + tSwipe);
			tCommands.Run("frames 100");
		}
		TutorialUIItemsManager tTutorial = GamePlayVariables._GamePlayItemsManager._TutorialManager;
		GameObject tFlies = tTutorial._TutorialImagesArr[5];
		Assert.True(Harness.RunUntil(() => !tFlies.activeSelf, 100));
		// The fly hint hides only after its text has faded to half alpha or less.
		Assert.True(tFlies.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color.a <= 0.5f);	// the first fade ran
		tTutorial.SelectTutorial(TutorialImages.eCollectFlies);
		Engine.RunFrames(10);
		// Selecting the hint again shows it and stops time once more.
		Assert.True(tFlies.activeSelf && Time.timeScale == 0f);
		Assert.True(Harness.RunUntil(() => !tFlies.activeSelf, 100));
		// The second fade ends in the same way, by hiding the hint and starting time again.
		Assert.Equal(1f, Time.timeScale);
	}
	#endregion
}

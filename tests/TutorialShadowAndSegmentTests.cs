// The tutorial's power-up hint, the player's blob shadow, a segment without placeholder sets.
using UnityEngine;
using Xunit;

public class TutorialShadowAndSegmentTests
{
	#region 7. Tutorial power-up
	[Fact]
	public void ThePowerUpTakenInsideItsHintZoneCompletesThatHint()
	{
		Commands tCommands = Harness.Play(-1);
		foreach (string tKey in new[] { "UpArrow", "DownArrow", "LeftArrow", "RightArrow" })
		{
			// Each of the four movement hints stops time (timeScale 0) until its key is pressed;
			// the key name labels a wait that fails.
			Assert.True(Harness.RunUntil(() => Time.timeScale == 0f, 300), tKey);
			tCommands.Run("key " + tKey);
		}
		// The power-up hint stops time; the player takes the power-up while still inside its zone.
		Assert.True(Harness.RunUntil(() => GameObject.Find("DoubleTap") != null, 300));
		Assert.Equal(TutorialTrigger.eTutorialType.PowerUp, TutorialTrigger._ActiveTutorialTrigger._TutorialType);
		// Puts the power-up one unit above the player, so the next frame's contact happens while
		// the player is still inside the hint zone.
		GameObject.Find("TutorialPowerUp").transform.position = GamePlayVariables._Player.transform.position + Vector3.up;
		// Two taps in a row form the double tap that this hint waits for.
		tCommands.Run("tap 10 10");
		tCommands.Run("tap 10 10");
		Engine.RunFrames(1);
		Assert.Null(GameObject.Find("TutorialPowerUp"));
		// Taking the power-up removes it and clears the active trigger, which ends the hint.
		Assert.Null(TutorialTrigger._ActiveTutorialTrigger);
	}
	#endregion

	#region 9. Shadow fading with height
	[Fact]
	public void AShadowThatGrowsWithHeightFadesAsThePlayerJumps()
	{
		Commands tCommands = Harness.Play(0);
		Player tPlayer = GamePlayVariables._Player;
		// With _StaticHeight off, the shadow follows the player's height.
		tPlayer.GetComponent<BlobShadow>()._StaticHeight = false;
		tCommands.Run("key UpArrow");
		Assert.True(Harness.RunUntil(() => tPlayer.transform.position.y > 1f, 50));
		Engine.RunFrames(1);
		Material tMat = GameObject.Find("BlobShadow(Clone)").GetComponent<Renderer>().sharedMaterial;
		// The alpha drops by a tenth for each unit of height: at y 1.2 it is 0.88.
		Assert.Equal(1f - tPlayer.transform.position.y / 10f, tMat.color.a, 2);
	}
	#endregion

	#region 12. Segment without placeholder sets
	[Fact]
	public void ASegmentWithoutPlaceholderSetsIsRemovedBehindThePlayer()
	{
		Commands tCommands = Harness.Play(0);
		PathManager tPath = Harness.Live<PathManager>();
		// An empty set array leaves the segment prefab at index 0 with no placeholders to fill.
		tPath._PathComponents[0].GetComponent<PathComponent>()._PlaceHolderSet = new PlaceHolderSet[0];
		tCommands.Run("click HeadStart");
		Player tPlayer = GamePlayVariables._Player;
		// The head start carries the player past z 125, beyond the segments laid at 0, 60 and 120,
		// so the first segment is removed on the way, and that removal must throw nothing.
		Assert.True(Harness.RunUntil(() => tPlayer.transform.position.z > 125f, 1000));
		Assert.Empty(Engine.Exceptions);
	}
	#endregion
}

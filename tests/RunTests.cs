// The game scene's run (movement, level, collectibles, power-ups, obstacles), played from
// the main menu's Play with the Tutorial preference 0. The first plain segment is always laid first:
// in the middle lane its first obstacle is the half totem at z 42.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
	#region Helpers
	static Player Play(Commands pCommands)
	{
		PlayerPrefs.SetInt(CommonData._Tutorial, 0);
		pCommands.Run("click PlayBtn");
		Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "GameScene"));
		Engine.RunFrames(1);
		return GamePlayVariables._Player;
	}

	static Player Play() => Play(Harness.StartGame());

	// The player's state as it sends it to its model's Animator.
	static ePlayerState State(Player pPlayer) => (ePlayerState)pPlayer.mPlayerModel.GetComponent<Animator>().GetInteger("PlayerState");

	static T Named<T>(string pName) where T : Component => Engine.AllObjects().First(o => o.name == pName).GetComponent<T>();

	static bool Active(string pPrefix) => Engine.AllObjects().Any(o => o.name.StartsWith(pPrefix)
		&& o.GetComponent<CPoolObject>().State == ePoolObjectState.Active);

	static CPoolObject At(Vector3 pAt) => Engine.AllObjects().Select(o => o.GetComponent<CPoolObject>())
		.Single(o => o != null && o.transform.position == pAt);

	// An objective of that type added to the running ones, to see what the run counts.
	static Objective Counter(string pType)
	{
		Objective tObjective = new Objective();
		tObjective._ObjectiveType = pType;
		tObjective._RequiredCount = 1000;
		ObjectiveHandler.Instance.GetObjectives().Add(tObjective);
		return tObjective;
	}

	// Puts pObj pAhead units in front of the player in its lane, its bottom at pY.
	static void Ahead(Player pPlayer, Component pObj, float pAhead, float pY = 0f)
	{
		Vector3 tAt = pPlayer.transform.position;
		pObj.transform.position = new Vector3(tAt.x, pY, tAt.z + pAhead);
	}

	static void PowerUp(Player pPlayer, ePowerUpType pType, float pDuration)
	{
		ActivatePUData tData = new ActivatePUData();
		tData._Type = pType;
		tData._Duration = pDuration;
		pPlayer.BroadcastMessage("ActivatePowerUp", tData);
	}

	static PathComponent[] Segments() => Engine.AllObjects().Select(o => o.GetComponent<PathComponent>())
		.Where(p => p != null).OrderBy(p => p.transform.position.z).ToArray();
	#endregion

	#region 1. Running
	[Fact]
	public void RunningRunsScoresAndTakesKeysAndSwipes()
	{
		Commands tCommands = Harness.StartGame();
		PlayerPrefs.SetInt(CommonData._TotalCoins, 600);
		tCommands.Run("click Character1");
		tCommands.Run("click BonusPlayBtn");
		Player tPlayer = Play(tCommands);
		Assert.Equal("Character1(Clone)", tPlayer.mPlayerModel.name);
		Assert.Same(tPlayer.transform, tPlayer.mPlayerModel.transform.parent);

		// Lanes (the left lane is clear up to its rock at z 24, the right one up to its totem at 30).
		Transform tAt = tPlayer.transform;
		tCommands.Run("key LeftArrow");
		tCommands.Run("key LeftArrow");
		Engine.RunFrames(15);
		Assert.Equal(-2f, tAt.position.x);
		tCommands.Run("swipe 640 360 740 360");
		tCommands.Run("swipe 640 360 740 360");
		tCommands.Run("key RightArrow");
		Engine.RunFrames(15);
		Assert.Equal(2f, tAt.position.x);
		tCommands.Run("swipe 640 360 540 360");
		Engine.RunFrames(15);
		Assert.Equal(0f, tAt.position.x);

		Assert.Equal(10f + 2f + 8f / 120f, tPlayer._Speed, 4);
		Assert.Equal(0f, tAt.position.y, 2);
		Assert.Equal(GamePlayStats._Distance, GamePlayVariables._PlayerScore);
		Assert.InRange(GamePlayStats._Distance, (long)(tAt.position.z / 2.2f), (long)(tAt.position.z / 2f));
		Assert.Equal("" + GamePlayVariables._PlayerScore, Named<Text>("ScoreText").text);
		Assert.InRange(tAt.position.z - Camera.main.transform.position.z, 6f, 6.4f);

		tCommands.Run("key UpArrow");
		Assert.Equal(ePlayerState.Jumping, State(tPlayer));
		// The jump curve lifts it, then it falls (FreeFall is not sent to the Animator).
		Engine.RunFrames(1);
		Assert.True(Harness.RunUntil(() => tPlayer.GetComponent<Rigidbody>().velocity.y < 0f, 40));
		Assert.InRange(tAt.position.y, 1.1f, 1.4f);
		Assert.True(Harness.RunUntil(() => State(tPlayer) == ePlayerState.Running, 40));
		Assert.Equal(0f, tAt.position.y, 1);

		tCommands.Run("key DownArrow");
		Assert.Equal(ePlayerState.Roll, State(tPlayer));
		Assert.Equal(0.8f, tPlayer.GetComponent<CapsuleCollider>().height);
		Engine.RunFrames(38);
		Assert.Equal(ePlayerState.Roll, State(tPlayer));
		Engine.RunFrames(3);
		Assert.Equal(ePlayerState.Running, State(tPlayer));
		Assert.Equal(1.8f, tPlayer.GetComponent<CapsuleCollider>().height);
		tCommands.Run("swipe 640 300 640 400");
		Assert.Equal(ePlayerState.Jumping, State(tPlayer));
		tCommands.Run("swipe 640 400 640 300");
		Assert.Equal(ePlayerState.Roll, State(tPlayer));
		Assert.Equal(eGameState.Resume, GameHandler.Instance._State);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SpeedGrowsEachSecondForTwoMinutesThenHolds()
	{
		Player tPlayer = Play();
		Engine.RunFrames(50 * 100);
		Assert.InRange(tPlayer._Speed, 17f, 19f);
		Assert.True(Harness.RunUntil(() => tPlayer._Speed >= 19.99f, 50 * 30));
		Engine.RunFrames(200);
		Assert.Equal(10f + 2f + 8f, tPlayer._Speed, 3);
		// A boost after the speed-up has ended applies at once (head start: boost 10 on top).
		tPlayer.ActivateHeadStart();
		Assert.Equal(10f + 8f + 10f, tPlayer._Speed, 3);
	}
	#endregion

	#region 2. Level
	[Fact]
	public void LevelLaysLinkedSegmentsAheadAndFreesThoseLeftBehind()
	{
		Commands tCommands = Harness.StartGame();
		Player tPlayer = Play(tCommands);
		PathComponent[] tLaid = Segments();
		Assert.Equal(new float[] { 0f, 60f, 120f }, tLaid.Select(p => p.transform.position.z));
		Assert.Equal("PathSegment_First(Clone)", tLaid[0].name);
		Assert.Same(tLaid[1], tLaid[0].NextPathComponent);
		Assert.Same(tLaid[2], tLaid[1].NextPathComponent);

		// The first segment's placeholders took their objects from the pools by handler name.
		CPoolObject tTotem = At(new Vector3(2f, 0f, 30f));
		Assert.StartsWith("TotemFull_", tTotem.name);
		Assert.Equal(ePoolObjectState.Active, tTotem.State);
		Assert.Equal(new[] { "FireFly", "FireFly", "FireFly", "PowerUp" },
			tLaid[0]._PooledObjectList.Select(o => o.name.Split('_')[0]).OrderBy(n => n));
		System.Collections.Generic.List<string> tLog = new System.Collections.Generic.List<string>();
		tTotem._StateChangeEvent += s => tLog.Add("totem " + s + " " + tTotem.transform.position);
		// A fly collected stays the segment's (consumed) until the segment goes.
		CPoolObject tFly = tLaid[0]._PooledObjectList[0];
		tFly._StateChangeEvent += s => tLog.Add("fly " + s);
		Ahead(tPlayer, tFly, 0.5f, 1f);
		Engine.RunFrames(1);

		// A head start flies over everything: once past the second segment the first is removed.
		tCommands.Run("click HeadStart");
		Assert.True(Harness.RunUntil(() => tPlayer.transform.position.z > 121f, 1000));
		Assert.True(tLaid[0] == null);
		Assert.Equal(new[] { "fly Consumed", "fly Free", "totem Free (0.0, -50.0, -50.0)" }, tLog.Take(3));
		PathComponent[] tNow = Segments();
		Assert.Same(tLaid[1], tNow[0]);
		Assert.Equal(new float[] { 60f, 120f, 180f, 240f }, tNow.Select(p => p.transform.position.z));
		Assert.Equal(tNow.Skip(1), tNow.Take(3).Select(p => p.NextPathComponent));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PoolsGrowWhenDryWhereAllowedAndShrinkBack()
	{
		Play();
		CPoolHandler tPool = CPoolHandlerManager.Instance.GetHandler("HighJumpParticlePoolHandler");
		Assert.Same(Named<CPoolHandler>("HighJumpParticlePoolHandler"), tPool);
		CPoolObject[] tTaken = Enumerable.Range(0, 7).Select(i => tPool.GetPooledObject()).ToArray();
		Assert.Equal(Enumerable.Range(0, 7).Select(i => "HighJumpParticle_" + i), tTaken.Select(o => o.name));
		Assert.Equal(7, tPool._PoolCapacity);

		// Freed beyond the first capacity, the newest object is destroyed once the excess lasts.
		foreach (CPoolObject tObj in tTaken) tObj.State = ePoolObjectState.Free;
		Engine.RunFrames(1);
		Assert.Equal(6, tPool._PoolCapacity);
		Assert.True(tTaken[6] == null);
		Assert.False(tTaken[5] == null);
		Assert.Equal(new Vector3(0f, -50f, -50f), tTaken[5].transform.position);

		// Without _ExpandIfRequired a dry pool gives nothing.
		tPool._ExpandIfRequired = false;
		Assert.Equal(6, Enumerable.Range(0, 7).Count(i => tPool.GetPooledObject() != null));
		Assert.Equal(6, tPool._PoolCapacity);
	}
	#endregion

	#region 3. Collectibles
	[Fact]
	public void FireFliesFlyOnAndGiveScoreCoinsAndParticlesWhenTouched()
	{
		Player tPlayer = Play();
		Objective tCount = Counter("Collect_FireFly");
		PathComponent tFirst = Segments()[0];
		FireFly[] tFlies = tFirst._FlyingObjects.OfType<FireFly>().OrderBy(f => f.transform.position.z).ToArray();
		Assert.Equal(3, tFlies.Length);

		// A fly touched: 100 points, 5 coins, the collect particles following the player.
		FireFly tFly = tFlies[0];
		Ahead(tPlayer, tFly, 0.5f, 1f);
		Engine.RunFrames(1);
		Assert.Equal(GamePlayStats._Distance + 100, GamePlayVariables._PlayerScore);
		Assert.Equal(5, GamePlayVariables._PlayerCoins);
		Assert.Equal(1, tCount._CollectedCount);
		Assert.Equal(ePoolObjectState.Consumed, tFly.GetComponent<CPoolObject>().State);
		Assert.Equal(new Vector3(0f, -50f, -50f), tFly.transform.position);
		Engine.RunFrames(1);
		Assert.Equal("5", Named<Text>("CoinText").text);
		Assert.True(Named<Image>("CoinBG").gameObject.activeSelf);
		PlayerParticle[] tParticles = Engine.AllObjects().Where(o => o.name.StartsWith("CollectParticle_")
			|| o.name.StartsWith("FireFlyCatchParticle_")).Select(o => o.GetComponent<PlayerParticle>())
			.Where(p => p.GetComponent<CPoolObject>().State == ePoolObjectState.Active).ToArray();
		Assert.Equal(2, tParticles.Length);
		Assert.All(tParticles, p => Assert.True(p.GetComponent<ParticleSystem>().isPlaying
			&& Mathf.Abs(p.transform.position.z - tPlayer.transform.position.z) < 0.3f));
		Engine.RunFrames(50);
		Assert.All(tParticles, p => Assert.False(p.GetComponent<ParticleSystem>().isPlaying
			|| p.GetComponent<CPoolObject>().State != ePoolObjectState.Free));

		// The others fly the waypoints (middle lane, 1 up) ahead and go on into the next segment.
		FireFly tLast = tFlies[2];
		Assert.True(tLast.transform.position.z > tPlayer.transform.position.z + 10f);
		Assert.Equal(0f, tLast.transform.position.x);
		Assert.Equal(1f, tLast.transform.position.y, 3);
		Assert.True(Harness.RunUntil(() => tLast.CurrentPath != tFirst, 200));
		Assert.Same(tFirst.NextPathComponent, tLast.CurrentPath);
		Assert.Contains(tLast, tLast.CurrentPath._FlyingObjects);
		Assert.DoesNotContain(tLast, tFirst._FlyingObjects);

		// A bouncy mushroom in the way makes the player jump.
		Ahead(tPlayer, Named<BouncyMushroom>("BouncyMushroom_0"), 0.5f);
		Engine.RunFrames(1);
		Assert.Equal(ePlayerState.Jumping, State(tPlayer));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FliesChaseWhenNearTireAfterTheChaseTimeAndStopWhenLeftBehind()
	{
		Player tPlayer = Play();
		FireFly[] tFlies = Segments()[0]._FlyingObjects.OfType<FireFly>().OrderBy(f => f.transform.position.z).ToArray();
		PowerUp tPowerUp = Segments()[0]._FlyingObjects.OfType<PowerUp>().Single();
		Engine.RunFrames(1);
		// The nearest starts 10 ahead: it chases (flies away fast); the farthest flies at 0.8 of the pace.
		Assert.Equal(tPlayer._Speed * 1.1f, tFlies[0].mfTargetSpeed);
		Assert.Equal(tPlayer._Speed * 0.8f, tFlies[2].mfTargetSpeed);

		// After its 5 s of chase the first is tired: near the player it keeps half the pace, where
		// one that has not chased yet starts chasing.
		Engine.RunFrames(260);
		Ahead(tPlayer, tFlies[0], 5f, 1f);
		Ahead(tPlayer, tFlies[2], 6f, 1f);
		Engine.RunFrames(1);
		Assert.Equal(tPlayer._Speed * 0.5f, tFlies[0].mfTargetSpeed);
		Assert.Equal(tPlayer._Speed * 1.1f, tFlies[2].mfTargetSpeed);

		// Left behind, a fly's target is 0, a power-up's 1 (the first frame near starts its chase).
		Ahead(tPlayer, tFlies[2], -3f, 1f);
		Ahead(tPlayer, tPowerUp, -3f, 1f);
		Engine.RunFrames(2);
		Assert.Equal(0f, tFlies[2].mfTargetSpeed);
		Assert.Equal(1f, tPowerUp.mfTargetSpeed);
	}
	#endregion

	#region 4. Power-ups
	[Fact]
	public void TouchingAPowerUpScoresAndRunsItsKindWithTheHudSlider()
	{
		Player tPlayer = Play();
		Objective tCount = Counter("Collect_PowerUp_Multiplier");
		PowerUp tPowerUp = Segments()[0]._FlyingObjects.OfType<PowerUp>().Single();
		Assert.Equal(ePowerUpType.PowerUp_2X, tPowerUp._PowerUpType);
		Slider tSlider = Named<Slider>("PowerUpSlider");
		Assert.False(tSlider.gameObject.activeSelf);

		int tScore = GamePlayVariables._PlayerScore;
		Ahead(tPlayer, tPowerUp, 0.5f, 1f);
		Engine.RunFrames(1);
		// 500 points, doubled by the 2X it has just started (and the frame's distance point).
		Assert.InRange(GamePlayVariables._PlayerScore - tScore, 1000, 1002);
		Assert.Equal(2, GamePlayVariables._Multiplier);
		Assert.Equal(1, tCount._CollectedCount);
		Assert.Equal(ePoolObjectState.Consumed, tPowerUp.GetComponent<CPoolObject>().State);
		Assert.True(tSlider.gameObject.activeSelf);
		Assert.Equal(new[] { true, false, false, false, false, false }, new[] { "Icon2X", "IconButterfly", "IconInvincible",
			"IconDoubleJump", "IconTreasure", "IconWings" }.Select(n => Named<Image>(n).gameObject.activeSelf));

		Engine.RunFrames(100);
		Assert.InRange(tSlider.value, 0.78f, 0.82f);
		long tDistance = GamePlayStats._Distance;
		tScore = GamePlayVariables._PlayerScore;
		Engine.RunFrames(20);
		Assert.Equal(2 * (GamePlayStats._Distance - tDistance), GamePlayVariables._PlayerScore - tScore);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PowerUpKindsActForTheirDurationAndANewOneReplacesTheRunningOne()
	{
		Player tPlayer = Play();
		Slider tSlider = Named<Slider>("PowerUpSlider");
		int tScore = GamePlayVariables._PlayerScore;
		PowerUp(tPlayer, ePowerUpType.PowerUp_Treasure, 10f);
		Assert.InRange(GamePlayVariables._PlayerScore - tScore, 1000, 1001);
		Assert.Equal(50, GamePlayVariables._PlayerCoins);
		Assert.False(tSlider.gameObject.activeSelf);

		PowerUp(tPlayer, ePowerUpType.PowerUp_2X, 1f);
		Assert.Equal(2, GamePlayVariables._Multiplier);
		Engine.RunFrames(52);
		Assert.Equal(1, GamePlayVariables._Multiplier);
		Assert.False(tSlider.gameObject.activeSelf);

		// Double jump: twice the lift, high-jump particles; invincibility then replaces it.
		PowerUp(tPlayer, ePowerUpType.PowerUp_DoubleJump, 10f);
		Harness.RunUntil(() => tPlayer.transform.position.z > 24f);
		Input.PressKey(KeyCode.UpArrow);
		Engine.RunFrames(2);
		Assert.True(Harness.RunUntil(() => tPlayer.GetComponent<Rigidbody>().velocity.y < 0f, 40));
		Assert.InRange(tPlayer.transform.position.y, 2.4f, 2.8f);
		Assert.True(Active("HighJumpParticle_"));
		PowerUp(tPlayer, ePowerUpType.PowerUp_Invincibility, 10f);
		Assert.Equal(5f, tPlayer._JumpAplitude);
		Assert.True(GamePlayVariables._PlayerInvincible);
		Assert.True(Named<Image>("IconInvincible").gameObject.activeSelf);
		Assert.False(Named<Image>("IconDoubleJump").gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheButterflyFliesTheRunInvincibleAndEndsWithThreeSecondsOfInvincibility()
	{
		Player tPlayer = Play();
		PowerUp(tPlayer, ePowerUpType.PowerUp_Butterfly, 10f);
		Engine.RunFrames(60);
		Assert.Equal(ePlayerState.BonusAnimation, State(tPlayer));
		Assert.Equal(2.2f, tPlayer.transform.position.y, 3);
		Assert.True(tPlayer.GetComponent<CapsuleCollider>().isTrigger);
		Assert.True(GamePlayVariables._PlayerFlyMode && GamePlayVariables._PlayerInvincible);

		// Over the obstacles of the first segments, down at the end, then invincible for 3 s.
		Engine.RunFrames(430);
		Assert.Equal(ePlayerState.BonusAnimation, State(tPlayer));
		Assert.True(Harness.RunUntil(() => State(tPlayer) == ePlayerState.Jumping, 20));
		Assert.False(tPlayer.GetComponent<CapsuleCollider>().isTrigger);
		Assert.True(Named<Image>("IconInvincible").gameObject.activeSelf);
		Engine.RunFrames(140);
		Assert.Equal(ePlayerState.Running, State(tPlayer));
		Assert.False(GamePlayVariables._PlayerFlyMode);
		Assert.True(GamePlayVariables._PlayerInvincible);
		Engine.RunFrames(12);
		Assert.False(GamePlayVariables._PlayerInvincible);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HudHeadStartAndWingsSpendACountOrCoinsAndTurnRedWhenNeither()
	{
		Commands tCommands = Harness.StartGame();
		Player tPlayer = Play(tCommands);
		Assert.Equal("10", Named<Text>("HeadStartCount").text);
		tCommands.Run("click HeadStart");
		Assert.Equal(9, PlayerPrefs.GetInt(CommonData._HeadStartCount));
		Assert.Equal("9", Named<Text>("HeadStartCount").text);
		Assert.False(Named<RectTransform>("HeadStartPanel").gameObject.activeSelf);
		Assert.True(GamePlayVariables._PlayerFlyMode);
		Engine.RunFrames(50);
		Assert.Equal(10f + 10f + 8f / 120f, tPlayer._Speed, 4);

		// WingsBtn (shown after 5 s) buys one more wings for 200 coins when they are there.
		Engine.RunFrames(200);
		Assert.Equal("10", Named<Text>("WingsCountText").text);
		tCommands.Run("click WingsBtn");
		Assert.Equal(10, PlayerPrefs.GetInt(CommonData._WingsCount));
		PlayerPrefs.SetInt(CommonData._TotalCoins, 300);
		Engine.RunFrames(30);	// two taps within 0.5 s would be a double tap
		tCommands.Run("click WingsBtn");
		Assert.False(GamePlayVariables._PlayerWings);
		Assert.Equal(11, PlayerPrefs.GetInt(CommonData._WingsCount));
		Assert.Equal(100, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal("11", Named<Text>("WingsCountText").text);
		// A double tap puts on wings for 15 s (here in place of the head start's butterfly).
		Engine.RunFrames(30);
		tCommands.Run("tap 640 360");
		tCommands.Run("tap 640 360");
		Assert.True(GamePlayVariables._PlayerWings);
		Assert.False(GamePlayVariables._PlayerInvincible);
		Assert.Equal(10, PlayerPrefs.GetInt(CommonData._WingsCount));
		Assert.True(Named<Image>("IconWings").gameObject.activeSelf);

		// With no counts left the head start costs 200 coins; without them the counts turn red.
		tCommands = Harness.StartGame();
		PlayerPrefs.SetInt(CommonData._HeadStartCount, 0);
		PlayerPrefs.SetInt(CommonData._WingsCount, 0);
		PlayerPrefs.SetInt(CommonData._TotalCoins, 250);
		tPlayer = Play(tCommands);
		tCommands.Run("click HeadStart");
		Assert.Equal(50, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.True(GamePlayVariables._PlayerFlyMode);
		tCommands.Run("tap 640 360");
		tCommands.Run("tap 640 360");
		Assert.False(GamePlayVariables._PlayerWings);
		Assert.Equal(50, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal(Color.red, Named<Text>("WingsCount").color);
		Assert.Equal(Color.red, Named<Text>("WingsCountText").color);
		Assert.Equal(Color.red, Named<Text>("HeadStartCount").color);
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 5. Obstacles
	[Fact]
	public void AnObstacleInTheWayEndsTheRunAndIsCounted()
	{
		Player tPlayer = Play();
		Objective tCount = Counter("Obstacle");
		Assert.True(Harness.RunUntil(() => State(tPlayer) == ePlayerState.Dead, 300));
		Assert.InRange(tPlayer.transform.position.z, 40.8f, 41.7f);
		Assert.Equal(eGameState.GameOver, GameHandler.Instance._State);
		Assert.True(GamePlayVariables._PlayerDead);
		Assert.Equal(1, tCount._CollectedCount);
		Engine.RunFrames(10);
		Assert.Equal(0f, tPlayer.GetComponent<Rigidbody>().velocity.z);
		Assert.True(Active("CrashParticle_"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PowerUpsProtectAndAnObstacleHitIsIgnoredUntilItIsReused()
	{
		Player tPlayer = Play();
		Objective tHits = Counter("Obstacle");
		Objective tInvincible = Counter("Pass_Through_Invincible");
		Objective tWings = Counter("Pass_Through_Wings");
		CPoolObject tHalf = At(new Vector3(0f, 0f, 42f));
		PowerUp(tPlayer, ePowerUpType.PowerUp_Invincibility, 10f);
		Assert.True(Harness.RunUntil(() => tPlayer.transform.position.z > 43f, 300));
		Assert.Equal(ePlayerState.Running, State(tPlayer));
		Assert.Equal(1, tInvincible._CollectedCount);
		Assert.Equal(1, tHits._CollectedCount);

		// Wings (in place of the invincibility) take the next hit and end there.
		PowerUp(tPlayer, ePowerUpType.PowerUp_Wings, 10f);
		Assert.False(GamePlayVariables._PlayerInvincible);
		CPoolObject tFull = Named<CPoolObject>("TotemFull_0");
		Ahead(tPlayer, tFull, 2f);
		Engine.RunFrames(15);
		Assert.Equal(ePlayerState.Running, State(tPlayer));
		Assert.False(GamePlayVariables._PlayerWings);
		Assert.Equal(1, tWings._CollectedCount);
		Assert.Equal(2, tHits._CollectedCount);

		// Unprotected now: the half totem met again is ignored; taken again from its pool, it stops the run.
		Ahead(tPlayer, tHalf, 2f);
		Engine.RunFrames(15);
		Assert.Equal(ePlayerState.Running, State(tPlayer));
		tHalf.State = ePoolObjectState.Free;
		CPoolHandler tPool = CPoolHandlerManager.Instance.GetHandler("TotemHalfPoolHandler");
		while (tPool.GetPooledObject() != tHalf) { }
		tHalf.State = ePoolObjectState.Active;
		Ahead(tPlayer, tHalf, 2f);
		Engine.RunFrames(15);
		Assert.Equal(ePlayerState.Dead, State(tPlayer));
		Assert.Equal(3, tHits._CollectedCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PlantAndTreePlayTheirTriggersAndMovingObstaclesMove()
	{
		Player tPlayer = Play();
		Objective tPlantHits = Counter("Obstacle_Carnivorous_Plant");
		Objective tHits = Counter("Obstacle");
		CPoolObject tTree = CPoolHandlerManager.Instance.GetHandler("MonsterTreePoolHandler").GetPooledObject();
		tTree.transform.position = new Vector3(-2f, 0f, 40f);
		tTree.State = ePoolObjectState.Active;
		Assert.True(tTree.GetComponent<Animator>().GetTriggerSet("Attack"));

		CPoolObject tRock = CPoolHandlerManager.Instance.GetHandler("CrystalRockPoolHandler").GetPooledObject();
		tRock.transform.position = new Vector3(2f, 0f, 40f);
		tRock.State = ePoolObjectState.Active;
		GameObject tSegmentB = Object.Instantiate(GamePlayVariables._PathManager._PathComponents[1],
			new Vector3(0f, 0f, 300f), Quaternion.identity) as GameObject;
		Transform tPumpkin = tSegmentB.GetComponentInChildren<Pumpkin>().transform;
		Engine.RunFrames(11);
		Assert.Equal(40f - 10 * 0.05f, tRock.transform.position.z, 2);
		Assert.Equal(20f, tRock.transform.eulerAngles.y, 1);
		Assert.InRange(tPumpkin.position.y, 1f, 5f);

		// The plant attacks as the player comes near, and its body ends the run.
		CPoolObject tPlant = CPoolHandlerManager.Instance.GetHandler("CarnivorousPlantPoolHandler").GetPooledObject();
		Ahead(tPlayer, tPlant, 12f);
		tPlant.State = ePoolObjectState.Active;
		Animator tAnimator = tPlant.GetComponent<Animator>();
		Assert.False(tAnimator.GetTriggerSet("Attack"));
		Assert.True(Harness.RunUntil(() => tAnimator.GetTriggerSet("Attack"), 50));
		Assert.Equal(ePlayerState.Running, State(tPlayer));
		Assert.True(Harness.RunUntil(() => State(tPlayer) == ePlayerState.Dead, 50));
		Assert.Equal(1, tPlantHits._CollectedCount);
		Assert.Equal(0, tHits._CollectedCount);
		Assert.Empty(Engine.Exceptions);
	}
	#endregion
}

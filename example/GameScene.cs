/*
 * The "GameScene" scene: the run. Built in creation order, which is the order Awake and Start run
 * in: sound, pool handlers (they register in Start, before PathManager lays the first segments),
 * the player, its control, the camera, the screens (GameSceneUi.cs), then PathManager.
 *
 * The world: the player runs along +z from (0, 0, 0) at x = lane * 2 (lanes -1, 0, 1). Ground is a
 * box under each segment, its top at y = 0. The player's collider is 0.8 wide and deep, 1.8 high
 * (0.8 while sliding). Obstacles stand in lanes: low ones (0.7 to 0.8 high) are jumped, tall ones
 * are passed by a lane change, bars from y = 1 to 2.5 are slid under. Fireflies and power-ups fly
 * along each segment's waypoints in the middle lane, 1 unit up.
 *
 * PathManager lays the tutorial segment (120 long: a hint trigger before each move and the
 * obstacle that move passes, then a fly and a power-up) when the Tutorial preference is on, then
 * the first plain segment (60 long, a TutorialEnd trigger at its start), then segments B and C at
 * random. Their placeholders take fireflies, power-ups (the pool hands out the six kinds in turn)
 * and obstacles from the pools by handler name.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameScene
{
	public const float kLane = 2f;			// Player._LaneWidth
	public const float kSegment = 60f;		// PathManager._ComponentLength: plain segments
	public const float kTutorial = 120f;	// PathManager._TutorialComponentLength
	static readonly Vector3 kHolding = new Vector3(0f, -50f, -50f);	// pools' off-screen area

	public static void Build()
	{
		BuildSound();
		BuildPools();
		Player tPlayer = BuildPlayer();
		SceneKit.Obj("PlayerControl").AddComponent<PlayerControl>()._Player = tPlayer;
		BuildCamera(tPlayer);
		GameSceneUi.Build(tPlayer);
		BuildPath();
	}

	#region Parts
	// A box collider: pCenter and pSize in the object's space.
	public static BoxCollider Box(GameObject pObj, Vector3 pCenter, Vector3 pSize, bool pTrigger = false)
	{
		BoxCollider tBox = pObj.AddComponent<BoxCollider>();
		tBox.center = pCenter;
		tBox.size = pSize;
		tBox.isTrigger = pTrigger;
		return tBox;
	}

	// A blank look: a renderer with its own material.
	public static Renderer Look(GameObject pObj)
	{
		Renderer tRenderer = pObj.AddComponent<MeshRenderer>();
		tRenderer.material = new Material();
		return tRenderer;
	}

	static GameObject At(string pName, GameObject pParent, float pX, float pY, float pZ)
	{
		GameObject tObj = SceneKit.Obj(pName, pParent);
		tObj.transform.localPosition = new Vector3(pX, pY, pZ);
		return tObj;
	}
	#endregion

	#region Sound
	// The shared play list, with the obstacles' sounds too (preloading skips names it has).
	static void BuildSound()
	{
		CPlayList tList = SceneKit.PlayList();
		List<AudioClip> tClips = new List<AudioClip>(tList._SFXList);
		tClips.AddRange(SceneKit.Clips(new string[] { "FR_CarnivorousPlant", "FR_Pumpkin_Laugh" }));
		tList._SFXList = tClips.ToArray();
	}
	#endregion

	#region Pools
	// One handler per name the scripts ask CPoolHandlerManager for; each registers under its own name.
	static void BuildPools()
	{
		GameObject tRoot = SceneKit.Obj("Pools");
		Homo(tRoot, "FireFlyPoolHandler", FireFlyPrefab(), 12);
		CHetroPoolHandler tPowerUps = Handler<CHetroPoolHandler>(tRoot, "PowerUpPoolHandler", 6);
		tPowerUps._PoolObjectPrefabs = new GameObject[] {
			PowerUpPrefab(ePowerUpType.PowerUp_2X), PowerUpPrefab(ePowerUpType.PowerUp_Butterfly),
			PowerUpPrefab(ePowerUpType.PowerUp_DoubleJump), PowerUpPrefab(ePowerUpType.PowerUp_Invincibility),
			PowerUpPrefab(ePowerUpType.PowerUp_Treasure), PowerUpPrefab(ePowerUpType.PowerUp_Wings) };

		// Obstacles: (name, collider centre, size); a lane is 2 wide.
		Homo(tRoot, "TotemFullPoolHandler", ObstaclePrefab("TotemFull", new Vector3(1.6f, 3f, 1f)), 3);
		Homo(tRoot, "TotemHalfPoolHandler", ObstaclePrefab("TotemHalf", new Vector3(1.6f, 0.8f, 0.6f)), 3);
		Homo(tRoot, "TentacleObstPoolHandler", ObstaclePrefab("Tentacle", new Vector3(1.6f, 2.5f, 0.6f)), 3);
		Homo(tRoot, "Rock1PoolHandler", ObstaclePrefab("Rock1", new Vector3(1.6f, 0.7f, 0.6f)), 3);
		Homo(tRoot, "Rock2PoolHandler", ObstaclePrefab("Rock2", new Vector3(1.6f, 2.2f, 1.2f)), 3);
		Homo(tRoot, "SlidePoolHandler", BarPrefab("Slide", 1.8f), 3);
		Homo(tRoot, "BridgePoolHandler", BarPrefab("Bridge", 6f), 2);
		Homo(tRoot, "CarnivorousPlantPoolHandler", PlantPrefab(), 3);
		Homo(tRoot, "MonsterTreePoolHandler", MonsterTreePrefab(), 3);
		Homo(tRoot, "CrystalRockPoolHandler", CrystalRockPrefab(), 3);
		Homo(tRoot, "BouncyMushroomPoolHandler", MushroomPrefab(), 3);

		// Particles that follow the player (PlayerParticle); the wings' stay until stopped.
		Homo(tRoot, "CollectParticlePoolHandler", ParticlePrefab("CollectParticle", 1f), 4);
		Homo(tRoot, "FireFlyCatchParticlePoolHandler", ParticlePrefab("FireFlyCatchParticle", 1f), 4);
		Homo(tRoot, "CollectPowerParticlePoolHandler", ParticlePrefab("CollectPowerParticle", 1f), 3);
		Homo(tRoot, "HighJumpParticlePoolHandler", ParticlePrefab("HighJumpParticle", 1f), 3);
		Homo(tRoot, "CrashParticlePoolHandler", ParticlePrefab("CrashParticle", 1.5f), 2);
		Homo(tRoot, "WingsParticlePoolHandler", ParticlePrefab("WingsParticle", 0f), 2);
	}

	static T Handler<T>(GameObject pRoot, string pName, int pCapacity) where T : CPoolHandler
	{
		T tHandler = SceneKit.Obj(pName, pRoot).AddComponent<T>();
		tHandler._PoolCapacity = pCapacity;
		tHandler._PoolPrefix = pName.Replace("PoolHandler", "");
		tHandler._OffScreenHoldingArea = kHolding;
		tHandler._ExpandIfRequired = true;
		tHandler._ContractIfRequired = true;
		return tHandler;
	}

	static void Homo(GameObject pRoot, string pName, GameObject pPrefab, int pCapacity)
	{
		Handler<CHomoPoolHandler>(pRoot, pName, pCapacity)._PoolObjectPrefab = pPrefab;
	}

	static GameObject FireFlyPrefab()
	{
		return SceneKit.Prefab(() => {
			GameObject tObj = SceneKit.Obj("FireFly");
			tObj.AddComponent<MeshFilter>().sharedMesh = Quad();
			Look(tObj);
			Box(tObj, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), true);
			tObj.AddComponent<CPoolObject>();
			tObj.AddComponent<FireFly>();
			return tObj;
		});
	}

	static Mesh Quad()
	{
		Mesh tMesh = new Mesh();
		tMesh.vertices = new Vector3[] { new Vector3(-0.1f, -0.1f, 0f), new Vector3(0.1f, -0.1f, 0f),
			new Vector3(0.1f, 0.1f, 0f), new Vector3(-0.1f, 0.1f, 0f) };
		return tMesh;
	}

	static GameObject PowerUpPrefab(ePowerUpType pType)
	{
		return SceneKit.Prefab(() => {
			GameObject tObj = SceneKit.Obj(pType.ToString());
			Look(tObj);
			Box(tObj, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), true);
			tObj.AddComponent<CPoolObject>();
			tObj.AddComponent<PowerUp>()._PowerUpType = pType;
			return tObj;
		});
	}

	// A solid obstacle standing on the ground (its origin on the ground, pSize its box).
	static GameObject ObstaclePrefab(string pName, Vector3 pSize)
	{
		return SceneKit.Prefab(() => Solid(pName, pSize, 0f));
	}

	// A bar from y = 1 to 2.5 across pWidth: slide under it.
	static GameObject BarPrefab(string pName, float pWidth)
	{
		return SceneKit.Prefab(() => Solid(pName, new Vector3(pWidth, 1.5f, 0.6f), 1f));
	}

	static GameObject Solid(string pName, Vector3 pSize, float pBottom)
	{
		GameObject tObj = SceneKit.Obj(pName);
		Look(tObj);
		Box(tObj, new Vector3(0f, pBottom + pSize.y * 0.5f, 0f), pSize);
		tObj.AddComponent<CPoolObject>();
		tObj.AddComponent<Obstacle>();
		return tObj;
	}

	// The plant: its body is solid; a trigger 8 deep in front of it makes it attack.
	static GameObject PlantPrefab()
	{
		return SceneKit.Prefab(() => {
			GameObject tObj = SceneKit.Obj("CarnivorousPlant");
			Look(tObj);
			Box(tObj, new Vector3(0f, 0.8f, 0f), new Vector3(1.2f, 1.6f, 0.8f));
			Box(tObj, new Vector3(0f, 1f, -4f), new Vector3(1.8f, 2f, 8f), true);
			tObj.AddComponent<Animator>();
			tObj.AddComponent<CPoolObject>();
			tObj.AddComponent<CarnivorousPlant>();
			return tObj;
		});
	}

	static GameObject MonsterTreePrefab()
	{
		return SceneKit.Prefab(() => {
			GameObject tObj = SceneKit.Obj("MonsterTree");
			Look(tObj);
			Box(tObj, new Vector3(0f, 1.5f, 0f), new Vector3(1.6f, 3f, 1.2f));
			tObj.AddComponent<Animator>();
			tObj.AddComponent<CPoolObject>();
			tObj.AddComponent<MonsterTree>();
			return tObj;
		});
	}

	// A rock rolling towards the player (DynamicObstacle moves it per frame once it is seen).
	static GameObject CrystalRockPrefab()
	{
		return SceneKit.Prefab(() => {
			GameObject tObj = Solid("CrystalRock", new Vector3(1.2f, 1.2f, 1.2f), 0f);
			DynamicObstacle tMove = tObj.AddComponent<DynamicObstacle>();
			tMove._Speed = new Vector3(0f, 0f, -0.05f);
			tMove._Rotation = new Vector3(0f, 2f, 0f);
			return tObj;
		});
	}

	// A low trigger: running onto it makes the player jump.
	static GameObject MushroomPrefab()
	{
		return SceneKit.Prefab(() => {
			GameObject tObj = SceneKit.Obj("BouncyMushroom");
			Look(tObj);
			Box(tObj, new Vector3(0f, 0.25f, 0f), new Vector3(1.6f, 0.5f, 1f), true);
			tObj.AddComponent<CPoolObject>();
			tObj.AddComponent<BouncyMushroom>();
			return tObj;
		});
	}

	static GameObject ParticlePrefab(string pName, float pDuration)
	{
		return SceneKit.Prefab(() => {
			GameObject tObj = SceneKit.Obj(pName);
			tObj.AddComponent<ParticleSystem>();
			tObj.AddComponent<CPoolObject>();
			tObj.AddComponent<PlayerParticle>()._Duration = pDuration;
			return tObj;
		});
	}
	#endregion

	#region Player
	static Player BuildPlayer()
	{
		GameObject tObj = SceneKit.Obj("Player");
		tObj.tag = "Player";
		tObj.transform.position = Vector3.zero;
		CapsuleCollider tCollider = tObj.AddComponent<CapsuleCollider>();
		tCollider.radius = 0.4f;
		tCollider.height = 1.8f;
		tCollider.center = new Vector3(0f, 0.9f, 0f);
		tObj.AddComponent<Rigidbody>();

		Player tPlayer = tObj.AddComponent<Player>();
		tPlayer._PlayerPrefabs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			tPlayer._PlayerPrefabs[i] = ModelPrefab("Character" + i);
		}
		tPlayer._DefaultColliderData = ColliderData(ePlayerState.Running, 1.8f);
		tPlayer._ColliderData = new ColliderDataForState[] { ColliderData(ePlayerState.Roll, 0.8f) };
		tPlayer._Speed = 10f;
		tPlayer._LaneWidth = kLane;
		tPlayer._LaneShiftDuration = 0.25f;
		tPlayer._SlideDuration = 0.8f;
		tPlayer._JumpAplitude = 5f;
		tPlayer._JumpeEase = AnimationCurve.Linear(0f, 1f, 1f, 0f);	// upward speed falls to 0: 1.4 high
		tPlayer._FlyUpDuration = 1f;

		tObj.AddComponent<PlayerSpeedUp>();
		PlayerPowerUpActivator tActivator = tObj.AddComponent<PlayerPowerUpActivator>();
		tActivator._PowerUps = new PowerUpData[] {
			Active<PowerUpMultiplier>("PowerUpMultiplier"), Active<PowerUpButterfly>("PowerUpButterFly"),
			Active<PowerUpDoubleJump>("PowerUpDoubleJump"), Active<PowerUpInvincible>("PowerUpInvincibility"),
			Active<PowerUpWings>("PowerUpWings") };

		BlobShadow tShadow = tObj.AddComponent<BlobShadow>();
		tShadow._ShadowPrefab = SceneKit.Prefab(() => { GameObject tBlob = SceneKit.Obj("BlobShadow"); Look(tBlob); return tBlob; });
		// The light sits inside the player's box: a ray starting in a box does not hit it (the stand-in
		// has one layer), so the shadow falls on what is under the player.
		tShadow._LightSource = At("ShadowLight", tObj, 0f, 0.5f, 0f).transform;
		return tPlayer;
	}

	static ColliderDataForState ColliderData(ePlayerState pState, float pHeight)
	{
		ColliderDataForState tData = new ColliderDataForState();
		tData._State = pState;
		tData._Height = pHeight;
		tData._Radius = 0.4f;
		tData._Center = new Vector3(0f, pHeight * 0.5f, 0f);
		return tData;
	}

	// A character model: body, wings (hidden) and wing particles.
	static GameObject ModelPrefab(string pName)
	{
		return SceneKit.Prefab(() => {
			GameObject tObj = SceneKit.Obj(pName);
			tObj.AddComponent<Animator>();
			PlayerModel tModel = tObj.AddComponent<PlayerModel>();
			GameObject tBody = SceneKit.Obj("Body", tObj);
			tModel._MainMaterial = Look(tBody).material;
			tModel._InvincibleMaterial = new Material();
			tModel._PlayerObjects = new GameObject[] { tBody };
			GameObject tWings = SceneKit.Obj("Wings", tObj);
			Look(tWings);
			tWings.SetActive(false);
			tModel._WingObjects = new GameObject[] { tWings };
			tModel._WingsPartles = new ParticleSystem[] { SceneKit.Particles("WingsParticles", tObj) };
			return tObj;
		});
	}

	// A power-up the player carries while it lasts, under the name PlayerPowerUpActivator looks up.
	static PowerUpData Active<T>(string pName) where T : ActivePowerUp
	{
		PowerUpData tData = new PowerUpData();
		tData._PowerUpName = pName;
		tData._PowerUpPrefab = SceneKit.Prefab(() => {
			GameObject tObj = SceneKit.Obj(pName);
			T tPowerUp = tObj.AddComponent<T>();
			if (tPowerUp is PowerUpButterfly)
			{
				Look(tObj);
				tObj.AddComponent<Animator>();
				AudioSource tSource = tObj.AddComponent<AudioSource>();
				tSource.playOnAwake = false;
				tSource.clip = (tPowerUp as PowerUpButterfly)._WingsFlap = SceneKit.Clip("FR_WingsFlap");
			}
			return tObj;
		});
		return tData;
	}
	#endregion

	#region Camera
	static void BuildCamera(Player pPlayer)
	{
		GameObject tObj = SceneKit.Obj("Main Camera");
		tObj.tag = "MainCamera";
		tObj.transform.position = new Vector3(0f, 3.5f, -6f);
		tObj.transform.rotation = Quaternion.Euler(15f, 0f, 0f);
		tObj.AddComponent<Camera>().backgroundColor = new Color(0.1f, 0.1f, 0.2f);
		CameraFollowScript tFollow = tObj.AddComponent<CameraFollowScript>();
		tFollow._Target = pPlayer.transform;
		tFollow._RayCastOrigin = pPlayer.transform;
		tFollow._LookOffset = new Vector3(0f, 1f, 0f);
		tObj.AddComponent<FogColorAnimator>();
		FogAnimator tFog = tObj.AddComponent<FogAnimator>();
		FogAnimationSet tSet = new FogAnimationSet();
		tSet._Name = "Default";
		tSet._Type = eFogAnimationType.Sequence_Change;
		tSet._Animations = new FogAnimation[] { Fog(new Color(0.2f, 0.1f, 0.3f), 20f, 80f), Fog(new Color(0.1f, 0.2f, 0.3f), 15f, 70f),
			Fog(new Color(0.1f, 0.1f, 0.2f), 10f, 90f) };
		tFog._FogAnimationSet = new FogAnimationSet[] { tSet };
	}

	static FogAnimation Fog(Color pColor, float pStart, float pEnd)
	{
		FogAnimation tFog = new FogAnimation();
		tFog._Duration = 10f;
		tFog._FogColor = pColor;
		tFog._FogStart = pStart;
		tFog._FogEnd = pEnd;
		return tFog;
	}
	#endregion

	#region Path
	static void BuildPath()
	{
		PathManager tPath = SceneKit.Obj("PathManager").AddComponent<PathManager>();
		tPath._TutorialComponentLength = kTutorial;
		tPath._ComponentLength = kSegment;
		tPath._ComponentsAhead = 3;
		tPath._TutorialPathComponent = TutorialSegment();
		tPath._PathComponents = new GameObject[] { FirstSegment(), SegmentB(), SegmentC() };
	}

	// A segment pLength long from its origin: ground (tagged Ground), waypoints every 10 units along
	// the middle lane, pSets empty placeholder sets (one is picked at random) and an obstacle container.
	static PathComponent Segment(string pName, float pLength, int pSets)
	{
		GameObject tObj = SceneKit.Obj(pName);
		PathComponent tPath = tObj.AddComponent<PathComponent>();
		GameObject tGround = At("Ground", tObj, 0f, 0f, 0f);
		tGround.tag = "Ground";
		Box(tGround, new Vector3(0f, -0.5f, pLength * 0.5f), new Vector3(8f, 1f, pLength));

		WayPointSystem tSystem = SceneKit.Obj("WayPointSystem", tObj).AddComponent<WayPointSystem>();
		WayPoints tPoints = SceneKit.Obj("WayPoints", tSystem.gameObject).AddComponent<WayPoints>();
		tPoints._WayPointArr = new List<Vector3>();
		for (float z = 0f; z < pLength; z += 10f)
		{
			tPoints._WayPointArr.Add(new Vector3(0f, 1f, z));
		}
		tPoints._WayPointCount = tPoints._WayPointArr.Count;
		WayPointData tData = new WayPointData();
		tData._Difficulty = 1;
		tData._WayPoints = tPoints;
		tSystem._WayPointData = new WayPointData[] { tData };
		tPath._WayPointSystem = tSystem;

		tPath._PlaceHolderSet = new PlaceHolderSet[pSets];
		for (int i = 0; i < pSets; i++)
		{
			tPath._PlaceHolderSet[i] = SceneKit.Obj("PlaceHolderSet" + i, tObj).AddComponent<PlaceHolderSet>();
			tPath._PlaceHolderSet[i]._Difficulty = 1;
		}
		tPath._ObstacleContainer = SceneKit.Obj("Obstacles", tObj);
		return tPath;
	}

	// A placeholder in pSet at lane pLane (-1, 0, 1), pZ along the segment; pickups 1 unit up.
	static void Place(PlaceHolderSet pSet, ePlaceHolderObjectType pType, int pLane, float pZ)
	{
		bool tPickup = pType <= ePlaceHolderObjectType.PowerUp_Invincibility;
		GameObject tObj = At(pType.ToString(), pSet.gameObject, pLane * kLane, tPickup ? 1f : 0f, pZ);
		tObj.AddComponent<PlaceHolder>()._Type = pType;
	}

	static void Flies(PlaceHolderSet pSet, int pLane, float pFromZ, int pCount)
	{
		for (int i = 0; i < pCount; i++)
		{
			Place(pSet, ePlaceHolderObjectType.FireFly, pLane, pFromZ + i * 4f);
		}
	}

	// The first plain segment: a TutorialEnd trigger where it starts (at the run's start without the
	// tutorial), an easy middle lane, then obstacles.
	static GameObject FirstSegment()
	{
		return SceneKit.Prefab(() => {
			PathComponent tPath = Segment("PathSegment_First", kSegment, 1);
			Hint(tPath.gameObject, TutorialTrigger.eTutorialType.TutorialEnd, 0f);
			PlaceHolderSet tSet = tPath._PlaceHolderSet[0];
			Flies(tSet, 0, 12f, 3);
			Place(tSet, ePlaceHolderObjectType.PowerUp_2X, 0, 28f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Rock1, -1, 24f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_TotemStone_Full, 1, 30f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_TotemStone_Half, 0, 42f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Mushroom, -1, 48f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Slide, 1, 52f);
			return tPath.gameObject;
		});
	}

	static GameObject SegmentB()
	{
		return SceneKit.Prefab(() => {
			PathComponent tPath = Segment("PathSegment_B", kSegment, 2);
			PlaceHolderSet tSet = tPath._PlaceHolderSet[0];
			Flies(tSet, 0, 4f, 4);
			Place(tSet, ePlaceHolderObjectType.PowerUp_Butterfly, 0, 22f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_CarnivorousPlant, 0, 30f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Rock2, -1, 42f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Tentacle, 1, 46f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Bridge, 0, 54f);
			tSet = tPath._PlaceHolderSet[1];
			Flies(tSet, 0, 6f, 3);
			Place(tSet, ePlaceHolderObjectType.PowerUp_DoubleJump, 0, 20f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_MonsterTree, 0, 34f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_TotemStone_Half, -1, 40f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Mushroom, 1, 46f);
			// A pumpkin jumping in place in the right lane, and a platform drifting by the side.
			GameObject tPumpkin = At("Pumpkin", tPath._ObstacleContainer, kLane, 0f, 24f);
			Look(tPumpkin);
			Box(tPumpkin, new Vector3(0f, 0.5f, 0f), new Vector3(1.2f, 1f, 1f));
			tPumpkin.AddComponent<Pumpkin>()._LaneWidth = kLane;
			GameObject tPlatform = At("DynamicPlatform", tPath._ObstacleContainer, 5f, 0f, 40f);
			tPlatform.tag = "Ground";
			Look(tPlatform);
			Box(tPlatform, new Vector3(0f, -0.25f, 0f), new Vector3(2f, 0.5f, 4f));
			tPlatform.AddComponent<DynamicPlatform>()._Speed = new Vector3(0f, 0f, -0.02f);
			return tPath.gameObject;
		});
	}

	static GameObject SegmentC()
	{
		return SceneKit.Prefab(() => {
			PathComponent tPath = Segment("PathSegment_C", kSegment, 1);
			PlaceHolderSet tSet = tPath._PlaceHolderSet[0];
			Flies(tSet, 0, 4f, 3);
			Place(tSet, ePlaceHolderObjectType.PowerUp_Invincibility, 0, 18f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_CrystalRock, 1, 40f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_TotemStone_Full, -1, 30f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Rock1, 0, 36f);
			Place(tSet, ePlaceHolderObjectType.Obstacle_Slide, 0, 50f);
			return tPath.gameObject;
		});
	}

	// A hint trigger across all lanes, 1 deep, starting at pZ.
	static void Hint(GameObject pSegment, TutorialTrigger.eTutorialType pType, float pZ)
	{
		GameObject tObj = At("Trigger_" + pType, pSegment, 0f, 0f, pZ);
		Box(tObj, new Vector3(0f, 1.5f, 0.5f), new Vector3(8f, 3f, 1f), true);
		tObj.AddComponent<TutorialTrigger>()._TutorialType = pType;
	}

	// A plain obstacle of the tutorial (not pooled): pSize at lane pLane, from pZ, its bottom at pBottom.
	static void TutorialObstacle(PathComponent pPath, string pName, int pLane, float pZ, Vector3 pSize, float pBottom)
	{
		GameObject tObj = At(pName, pPath._ObstacleContainer, pLane * kLane, 0f, pZ + pSize.z * 0.5f);
		Look(tObj);
		Box(tObj, new Vector3(0f, pBottom + pSize.y * 0.5f, 0f), pSize);
		tObj.AddComponent<Obstacle>();
	}

	// The tutorial: each hint stops time until its move, which then passes the obstacle after it;
	// then a fly and a power-up to collect. The next segment's TutorialEnd trigger ends it.
	static GameObject TutorialSegment()
	{
		return SceneKit.Prefab(() => {
			PathComponent tPath = Segment("PathSegment_Tutorial", kTutorial, 1);
			GameObject tObj = tPath.gameObject;
			Hint(tObj, TutorialTrigger.eTutorialType.SwipeUp, 10f);
			TutorialObstacle(tPath, "Rock", 0, 14f, new Vector3(1.6f, 0.7f, 0.6f), 0f);
			Hint(tObj, TutorialTrigger.eTutorialType.SwipeDown, 30f);
			TutorialObstacle(tPath, "Bar", 0, 33f, new Vector3(6f, 1.5f, 1f), 1f);
			Hint(tObj, TutorialTrigger.eTutorialType.SwipeLeft, 50f);
			TutorialObstacle(tPath, "Totem", 0, 57f, new Vector3(1.6f, 3f, 1f), 0f);
			Hint(tObj, TutorialTrigger.eTutorialType.SwipeRight, 70f);
			TutorialObstacle(tPath, "Totem2", -1, 77f, new Vector3(1.6f, 3f, 1f), 0f);
			Hint(tObj, TutorialTrigger.eTutorialType.FireFly, 88f);
			GameObject tFly = At("TutorialFly", tObj, 0f, 1f, 96f);
			Look(tFly);
			Box(tFly, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), true);
			tFly.AddComponent<TutorialFly>();
			Hint(tObj, TutorialTrigger.eTutorialType.PowerUp, 102f);
			GameObject tPowerUp = At("TutorialPowerUp", tObj, 0f, 1f, 110f);
			Look(tPowerUp);
			Box(tPowerUp, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), true);
			tPowerUp.AddComponent<TutorialPowerUp>();
			return tObj;
		});
	}
	#endregion
}

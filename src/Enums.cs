/*
 * The enumerations the scripts share. Each holds the names the scripts use with it; eObjectiveType
 * names are also counted as strings by the objectives and achievements.
 */
#region Game
public enum eGameState
{
	Play,
	Pause,
	Resume,
	GameOver,
	Tutorial
}

public enum eAnimationState
{
}

public enum SubScreen
{
	eNone,
	ePause,
	eRevive,
	eTutorial
}
#endregion

#region Player
/// <summary>
/// Sent as an int to the Animator's "PlayerState"; 7 and 8 are lane moves, so all stay below 7.
/// </summary>
public enum ePlayerState
{
	Running,
	Jumping,
	FreeFall,
	Roll,
	Dead,
	BonusAnimationStart,
	BonusAnimation
}

public enum ePlayerState2
{
	Normal,
	MoveLeft,
	MoveRight
}

public enum ePlayerInputType
{
	Jump,
	Roll,
	JumpLeft,
	JumpRight,
	DoubleTap
}

public enum ePowerUpType
{
	None,
	PowerUp_2X,
	PowerUp_Butterfly,
	PowerUp_DoubleJump,
	PowerUp_Invincibility,
	PowerUp_Treasure,
	PowerUp_Wings
}

public enum CharacterLockStatus
{
	eUnLocked,
	eLocked
}
#endregion

#region Level
public enum ePoolObjectState
{
	InActive,
	Active,
	Consumed,
	Free
}

public enum eFlyObjectMode
{
	None,
	Fly_Free,
	Fly_Away,
	Fly_Normal,
	Fly_Tired,
	Fly_Left_Behind
}

public enum ePlaceHolderShape
{
	Shape_SolidSphere,
	Shape_WireCube,
	Shape_WireSphere
}

public enum eProperty
{
	Position,
	Rotation,
	Scale
}
#endregion

#region Objectives
public enum eObjectiveType
{
	Road,
	Jump_Normal,
	Slide_MiddleLane,
	Pass_Through_Wings,
	Pass_Through_Invincible,
	Distance_Invincible,
	Distance_Wings,
	Distance_Normal,
	Collect_FireFly,
	Collect_PowerUp,
	Collect_PowerUp_Multiplier,
	Collect_PowerUp_Butterfly,
	Collect_PowerUp_DoubleJump,
	Collect_PowerUp_Invincible,
	Collect_PowerUp_Treasure,
	Collect_PowerUp_Wings,
	Score,
	Collect_Coins,
	Spend_Coins,
	Wings,
	Obstacle,
	Obstacle_Carnivorous_Plant
}

public enum AchievementStatus
{
	eActive,
	eCompleted
}
#endregion

#region External
public enum eEXTERNAL_REQ_TYPE
{
	InitExternalSDK,
	Hide_Banner_Ads,
	Initialize,
	SignIn,
	Show_Video_Ads,
	Show_FullScreen_Ads,
	ApplicationQuit,
	InAppConsumable,
	InAppNonConsumable,
	Send_Achievement,
	Show_Achievement,
	MicStatus
}

public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate
}
#endregion

#region UI
/// <summary>
/// A screen is InActive until enabled, Animating while it plays its entry or exit, and Settled
/// (taking taps) in between.
/// </summary>
public enum eUI_ITEMS_MANAGER_STATE
{
	InActive,
	Animating,
	Settled
}

/// <summary>
/// The stored layouts screens animate their GUIItems to: Entry when they begin, Exit when an
/// ItemsManager closes.
/// </summary>
public enum eAnimatedStateType
{
	Entry,
	Exit
}

public enum eScrollState
{
	Settled,
	Active,
	Animating
}

public enum TutorialImages
{
	None,
	eSwipeUp,
	eSwipeDown,
	eSwipeRight,
	eSwipeLeft,
	ePowerUp,
	eCollectFlies
}

public enum HandDirection
{
	eUp,
	eDown,
	eLeft,
	eRight
}

public enum eProperty_UI
{
	Position,
	Rotation,
	Scale,
	FillAmount,
	color,
	Alpha
}
#endregion

namespace TorlaDex
{
public enum eGUI_ITEM_TYPE
{
	Item,
	Panel,
	Toggle
}
}

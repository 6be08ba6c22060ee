using UnityEngine;
using TorlaDex.CAction;

/// <summary>
/// Runs the main-menu transition: a firefly flies to its mirrored x position while the character
/// starts running, then the game scene loads. Animation event handlers toggle the Fly and Start
/// animator flags after a short delay.
/// </summary>
public class GirlMainMenu : MonoBehaviour {
	public GameObject _FireFly;
	public GameObject _Player;
	public CharacterLockStatus _CharacterStatus;
	public int _NumberOfTriesLeft;

	Animator mAnimator;
	RuntimeAnimatorController mController;
	bool mIsActive;

	// Use this for initialization
	void Start () {
		// The object found by this name replaces any firefly set in the inspector.
		_FireFly = GameObject.Find("FireFly");
	}
	
	public void BeginAnimation()
	{
		mAnimator = _Player.GetComponent<Animator>();
		Vector3 lPlayerPosition = _Player.transform.position;
		Vector3 lFireFlyPosition = _FireFly.transform.position;
		
		// Negating x mirrors the firefly across the x origin, so x 2 moves to -2 over 3 seconds.
		CMoveTo lFireFlyMove = CMoveTo.Move(_FireFly.transform, new Vector3(lFireFlyPosition.x * -1, lFireFlyPosition.y, lFireFlyPosition.z), 3f);
		CDelayTime lDelayForEmbrace = CDelayTime.Delay(1.3f);
		CCallFunc lMakeCharacterRun = CCallFunc.CallBackWith(MakeCharacterRun);
		
		CSequence lEmbrace = CSequence.SequenceWithActions(new CAction[]{lDelayForEmbrace, lMakeCharacterRun});
		// Spawn runs the move and the run sequence together, so the run starts 1.3 s in while the
		// firefly is still moving.
		CSpawnAction lFlySpawn = CSpawnAction.SpawnWithActions(new CAction[]{lFireFlyMove, lEmbrace});

		CCallFunc lCallingFunc = CCallFunc.CallBackWith(AnimationComplete);
		CDelayTime lDelayTime = CDelayTime.Delay(1.1f);
		// After the spawn, a further 1.1 s delay passes before AnimationComplete loads the scene.
		CSequence lMasterSequence = CSequence.SequenceWithActions(new CAction[]{lFlySpawn, lDelayTime, lCallingFunc});
		
		CActionSet.CreateAndRunWithMainAction(lMasterSequence, null, eActionUpdateMode.Update_FPSDependant);
	}
	
	void MakeCharacterRun() {
		mAnimator.SetBool("Run", true);
	}
	
	void AnimationComplete() {
		Application.LoadLevel("GameScene");
	}
	
	#region animation_event_handlers
	void CharacterAnimationCallActive()
	{
		mIsActive = true;
		Invoke("CharacterActiveAnimationAfterDelay", 0.4f);
	}
	
	void CharacterActiveAnimationAfterDelay()
	{
		// If an inactive event arrived within the 0.4 s delay, the flag has flipped and this
		// delayed call is skipped. The inactive handler works the same way in reverse.
		if(!mIsActive) {
			return;
		}
		Animator	lAnimator = GetComponent<Animator>();
		lAnimator.SetBool("Fly", true);
		lAnimator.SetBool("Start", false);
	}
	
	void CharacterAnimationCallInActive()
	{
		mIsActive = false;
		Invoke("CharacterInActiveAnimationAfterDelay", 0.4f);
	}
	
	void CharacterInActiveAnimationAfterDelay()
	{
		
		if(mIsActive) {
			return;
		}
		Animator	lAnimator = GetComponent<Animator>();
		lAnimator.SetBool("Fly", false);
		lAnimator.SetBool("Start", true);
	}
	#endregion
}

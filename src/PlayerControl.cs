/*
 * Turns arrow keys, the space bar and mouse or touch swipes into player commands sent through
 * PlayerControlInterface. Update polls the keys and then tracks a press. Once the pointer moves
 * far enough, the press becomes a swipe; a release without a swipe counts as a tap, and two taps
 * within mfDoubleTapDuration send DoubleTap. Game state messages suspend input during Pause and
 * Tutorial until Resume.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour, GameHandlerListnerInterface
{
	public Player _Player;
	private PlayerControlInterface _PlayerInterface;

	float mfAngle;
	int miAngle;
	
	bool mbActive;
	bool mbDidTap;
	
	Vector3 tvBeginPos = new Vector3(0f, 0f, 0f);
	
	bool mbPaused = false;
	
	bool mbTutorialActive;
	
	public float _Sensitivity = 10f;

	float mfDoubleTapDuration = 1f;
	float mfCount;
	
	void Awake()
	{
		_PlayerInterface = _Player;
		GameHandler.Instance.AddListner("PlayerControl", this);
	}
	
	void OnEnable()
	{
	}

	#region GameHandlerListnerInterface implementation
	
	void GameHandlerListnerInterface.GameStateChanged(eGameState pstate)
	{
		switch(pstate)
		{
		case eGameState.Tutorial:
			
			mbTutorialActive = true;
			mbDidTap = false;
			mfCount = 0f;
			mbActive = false;
			// Parks the start point far away and clears pending taps so that no half-finished
			// press or tap carries over.
			tvBeginPos = new Vector3(-100f, -100f, -100f);
			
			break;
		case eGameState.Pause:
			
			mbDidTap = false;
			mfCount = 0f;
			mbActive = false;
			mbPaused = true;
			tvBeginPos = new Vector3(-100f, -100f, -100f);
			
			break;
		case eGameState.Resume:
			
			mbPaused = false;
			// Resume is the only state that lifts both the pause and the tutorial block.
			mbTutorialActive = false;
			
			break;
		}
	}
	
	#endregion
	
	void Update()
	{
		if(mbPaused || mbTutorialActive)
			return;
		
		CheckJumpOrSlide();
		CheckLaneShift();
		CheckActivatePower();
		
		CheckMouseInput();
	}
	
	void CheckMouseInput()
	{
		if(mbDidTap)
		{
			mfCount += Time.deltaTime;
			
			if(mfCount >= mfDoubleTapDuration)
			{
				mfCount = 0f;
				mbDidTap = false;
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			mbActive = true;
			
			tvBeginPos = Input.mousePosition;
		}
		
		if(mbActive)
		{
			Vector3 tvEndPos = Input.mousePosition;
			
			Vector3 tvDiff = tvBeginPos - tvEndPos;
			
			// SqrMagnitude is in squared pixels, so _Sensitivity 10 fires after about 3.2 pixels
			// of movement; only one swipe is sent per press.
			if(Vector3.SqrMagnitude(tvDiff) >= _Sensitivity)
			{
				mbActive = false;
				
				DoSwipe(-1f * tvDiff);
			}
		}
		
		// A release that is still active means no swipe fired, so it counts as a tap; a second tap
		// within one second sends DoubleTap.
		if(Input.GetMouseButtonUp(0) && mbActive)
		{
			mbActive = false;
			
			if(!mbDidTap)
			{
				mbDidTap = true;
				mfCount = 0f;
			}
			else
			{
				_PlayerInterface.OnControlReceived(ePlayerInputType.DoubleTap);
			}
		}
	}
	
	void DoSwipe(Vector3 pDiff)
	{
		mfAngle = Mathf.Atan2(pDiff.y, pDiff.x);
		
		mfAngle = Mathf.Rad2Deg * mfAngle;
		
		// Maps the angle into 0..360 and splits it into 45-degree sectors. A swipe straight up is
		// 90 degrees, sector 2, which sends Jump; one at 300 degrees falls in sector 6, which
		// sends Roll.
		if(mfAngle < 0)
			mfAngle = 360f + mfAngle;
		
		miAngle =(int) mfAngle;
		
		miAngle /= 45;
		
		switch(miAngle)
		{
		case 0:
		case 7:
			_PlayerInterface.OnControlReceived(ePlayerInputType.JumpRight);
			break;
		case 1:
		case 2:
			_PlayerInterface.OnControlReceived(ePlayerInputType.Jump);
			break;
		case 3:
		case 4:
			_PlayerInterface.OnControlReceived(ePlayerInputType.JumpLeft);
			break;
		case 5:
		case 6:
			_PlayerInterface.OnControlReceived(ePlayerInputType.Roll);
			break;
		}
	}
	
	void CheckJumpOrSlide()
	{
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			_PlayerInterface.OnControlReceived(ePlayerInputType.Jump);
		}
		else if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			_PlayerInterface.OnControlReceived(ePlayerInputType.Roll);
		}
	}
	
	void CheckLaneShift()
	{
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			_PlayerInterface.OnControlReceived(ePlayerInputType.JumpLeft);
		}
		else if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			_PlayerInterface.OnControlReceived(ePlayerInputType.JumpRight);
		}
	}
	
	void CheckActivatePower()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			_PlayerInterface.OnControlReceived(ePlayerInputType.DoubleTap);
		}
	}
}

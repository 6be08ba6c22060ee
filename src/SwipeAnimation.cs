/*
 * Animates a tutorial hand that hints at one swipe direction, optionally pausing the game while it
 * shows. Each frame it moves the hand along that direction's axis using the curve and watches for
 * a mouse drag or arrow key. When the gesture matches the hand's direction, it resumes time, hides
 * the parent object and sends the matching control to the player. Gestures in any other direction
 * are ignored and the hint stays up.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeAnimation : MonoBehaviour
{
    /// <summary>
    /// Scales the curve output into local position units.
    /// </summary>
    [SerializeField]
    private int miDistanceFactor = 180;
    public HandDirection _handDirection;
    public AnimationCurve _AnimCurveShake;
    public RectTransform _myTransform;
    /// <summary>
    /// OnEnable copies the fixed axis here from the current position, and Update writes the moving
    /// axis. The z value stays 0.
    /// </summary>
    private Vector3 qLocalpos = new Vector3();
    bool mbDisabled;
    private float mfMovementSpeed = 0.2f;
    #region
    private float mfTime, mfAngle;
    private int miAngle;
    Vector3 tvBeginPos = new Vector3(0, 0, 0);
    bool mbActive = false;
    #endregion
    private float mfCount = 0;
    /// <summary>
    /// This is compared with the squared drag length, so 10 means a drag of about 3.2 pixels.
    /// </summary>
    float _Sensitivity = 10;
    public bool WhetherToPause = true;

    void OnEnable()
    {
        mbDisabled = false;
        switch (_handDirection)
        {
            case HandDirection.eDown:
                {
                    qLocalpos.x = _myTransform.localPosition.x;
                    break;
                }
            case HandDirection.eUp:
                {
                    qLocalpos.x = _myTransform.localPosition.x;
                    break;
                }
            case HandDirection.eLeft:
                {
                    qLocalpos.y = _myTransform.localPosition.y;
                    break;
                }
            case HandDirection.eRight:
                {
                    qLocalpos.y = _myTransform.localPosition.y;
                    break;
                }
        }
        if(WhetherToPause)
        Time.timeScale = 0;
    }

    void Update()
    {
        switch (_handDirection)
        {
            case HandDirection.eDown:
                {
                    // The time advances by a fixed 0.02 × 0.2 = 0.004 per frame, since deltaTime
                    // is zero while paused. It reaches 10 after 2500 frames, and then the hand
                    // holds still. mfTime is not reset in OnEnable, so a re-enabled hint carries
                    // on from where it stopped.
                    if (mfTime < 10.0f)
                    {
                        mfTime += 0.02f * mfMovementSpeed;
                        qLocalpos.y = _AnimCurveShake.Evaluate(mfTime) * miDistanceFactor;
                        _myTransform.localPosition = qLocalpos;
                    }
                    break;
                }
            case HandDirection.eUp:
                {
                    if (mfTime < 10.0f)
                    {
                        mfTime += 0.02f * mfMovementSpeed;

                        // The negated factor mirrors the curve relative to the down hint.
                        qLocalpos.y = _AnimCurveShake.Evaluate(mfTime) * -miDistanceFactor;
                        _myTransform.localPosition = qLocalpos;
                    }
                    break;
                }
            case HandDirection.eRight:
                {
                    if (mfTime < 10.0f)
                    {
                        mfTime += 0.02f * mfMovementSpeed;
                        qLocalpos.x = _AnimCurveShake.Evaluate(mfTime) * miDistanceFactor;
                        _myTransform.localPosition = qLocalpos;
                    }
                    break;
                }
            case HandDirection.eLeft:
                {
                    if (mfTime < 10.0f)
                    {
                        mfTime += 0.02f * mfMovementSpeed;

                        qLocalpos.x = _AnimCurveShake.Evaluate(mfTime) * miDistanceFactor;
                        _myTransform.localPosition = qLocalpos;
                    }
                    break;
                }
        }
        // A press records the start point. While tracking, the first frame where the drag reaches
        // the threshold fires one swipe and stops tracking. Releasing before then cancels
        // tracking.
        if (Input.GetMouseButtonDown(0))
        {
            mbActive = true;
            tvBeginPos = Input.mousePosition;
        }

        if (mbActive)
        {
            Vector3 currentMousePos = Input.mousePosition;
            Vector3 diff = tvBeginPos - currentMousePos;
            if (Vector3.SqrMagnitude(diff) >= _Sensitivity)
            {
                mbActive = false;
                // diff is start minus current, so negating it gives the drag direction.
                DoSwipe(-1.0f * diff);
            }
        }

        if (Input.GetMouseButtonUp(0) && mbActive)
        {
            mbActive = false;
        }

        #region Keyboard inputs
        // The arrow keys are a keyboard alternative, and only the key matching the hand's
        // direction acts.
        if (Input.GetKeyDown("right") && _handDirection == HandDirection.eRight)
        {
            Time.timeScale = 1;
            transform.parent.gameObject.SetActive(false);
			GamePlayVariables._Player.ControlReceived (ePlayerInputType.JumpRight);
        }
        else if (Input.GetKeyDown("left") && _handDirection == HandDirection.eLeft)
        {
            Time.timeScale = 1;
            transform.parent.gameObject.SetActive(false);
			GamePlayVariables._Player.ControlReceived (ePlayerInputType.JumpLeft);
        }
        else if (Input.GetKeyDown("up") && _handDirection == HandDirection.eUp)
        {
            Time.timeScale = 1;
            transform.parent.gameObject.SetActive(false);
			GamePlayVariables._Player.ControlReceived (ePlayerInputType.Jump);
        }
        else if (Input.GetKeyDown("down") && _handDirection == HandDirection.eDown)
        {
            Time.timeScale = 1;
            transform.parent.gameObject.SetActive(false);
			GamePlayVariables._Player.ControlReceived (ePlayerInputType.Roll);
        }
        #endregion
    }
    #region Input Related

    void DoSwipe(Vector3 pDiff)
    {
        // The drag angle is converted to degrees in 0–360 and cut into eight 45° sectors. Sectors
        // 0 and 7 are right, 1–2 up, 3–4 left and 5–6 down. For example, (10, 10) is 45°, sector
        // 1, so up. (10, -1) is about 354°, sector 7, so right.
        mfAngle = Mathf.Atan2(pDiff.y, pDiff.x);
        mfAngle = Mathf.Rad2Deg * (mfAngle);

        if (mfAngle < 0)
        {
            mfAngle = 360 + mfAngle;
        }
        miAngle = (int)mfAngle;
        miAngle /= 45;

        switch (miAngle)
        {
            case 0:
            case 7:
                {
                    if (_handDirection == HandDirection.eRight)
                    {
                        Time.timeScale = 1;
                        transform.parent.gameObject.SetActive(false);
						GamePlayVariables._Player.ControlReceived (ePlayerInputType.JumpRight);
                    }
                    break;
                }
            case 1:
            case 2:
                {
                    if (_handDirection == HandDirection.eUp)
                    {
                        Time.timeScale = 1;
                        transform.parent.gameObject.SetActive(false);
						GamePlayVariables._Player.ControlReceived (ePlayerInputType.Jump);
                    }
                    break;
                }
            case 3:
            case 4:
                {
                    if (_handDirection == HandDirection.eLeft)
                    {
                        Time.timeScale = 1;
                        transform.parent.gameObject.SetActive(false);
						GamePlayVariables._Player.ControlReceived (ePlayerInputType.JumpLeft);
                    }
                    break;
                }
            case 5:
            case 6:
                {
                    if (_handDirection == HandDirection.eDown)
                    {
                        Time.timeScale = 1;
                        transform.parent.gameObject.SetActive(false);
						GamePlayVariables._Player.ControlReceived (ePlayerInputType.Roll);
                    }
                    break;
                }
        }
    }

    #endregion Input Related

    void OnDisable()
    {
        mbDisabled = true;
    }
}

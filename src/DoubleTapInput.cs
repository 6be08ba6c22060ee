/*
 * Pauses the game as soon as it is enabled and then counts mouse presses. Two presses inside the
 * time window activate the player's wings, resume normal time and switch this object off. If the
 * window runs out first, the count resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleTapInput : MonoBehaviour
{
    #region Public Variables


	public Player _Player;
	public float _Sensitivity;
    #endregion Public Variables

    #region Private Variables

     PlayerControlInterface _PlayerInterface = null;
    


	private float mfCount;
	private float mfDoubleTapDuration;
    private Vector3 tvBeginPos;
    private int miTapCount;
    #endregion Private Variables

    void Start()
    {
        _PlayerInterface = _Player;
        mfDoubleTapDuration = 1;
    }
    void OnEnable()
    {
        Time.timeScale = 0;
    }
    void Update()
    {
        CheckMouseInput();
    }

    #region Input Related

    void CheckMouseInput()
    {
        if (miTapCount > 0)
        {
            // The counter uses a fixed step per frame rather than Time.deltaTime, which is zero
            // while timeScale is 0. With a duration of 1, the second press must land within 50
            // frames of the first.
            mfCount += 0.02f;

            if (mfCount >= mfDoubleTapDuration)
            {
                mfCount = 0;
                miTapCount = 0;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            tvBeginPos = Input.mousePosition;
            miTapCount++;

            if (miTapCount >= 2)
            {
                miTapCount = 0;
                mfCount = 0;
                GamePlayVariables._Player.ActivateWings();
                Time.timeScale = 1;
               
                gameObject.SetActive(false);
            }
        }
    }

    #endregion Input Related

   
}

/*
 * Pauses the game on enable, then fades the text from full alpha by 0.0075 each frame. At half
 * alpha, after about 67 frames, it hides the parent and resumes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFadeAnimation : MonoBehaviour
{

    #region Private Variables

    Text myText;
    Color myColor;
    float mfAlpha = 1;

    #endregion Private Variables

    #region Unity Functions
    void Start()
    {
    }

	void OnEnable() {
        myText = GetComponent<Text>();
        myColor = new Color(1, 1, 1, 1);
        mfAlpha = 1;
        Time.timeScale = 0;
    }
	
	void Update () {
        // The step is fixed per frame because deltaTime is zero while paused.
        mfAlpha -= 0.0075f;
        myColor.a = mfAlpha;
        myText.color = myColor;
        if (mfAlpha <= 0.5f)
        {
            transform.parent.gameObject.SetActive(false);
            Time.timeScale = 1;
        }

    }

    #endregion Unity Functions
}

/*
 * Fades a CanvasGroup from opaque to transparent each time the object is enabled: OnEnable resets
 * alpha to 1, waits _Delay seconds, then starts Fade, which lowers alpha once per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GradualFadeCanvasGroup : MonoBehaviour
{
    public delegate void CallBack();
    public float _Delay;
    public float _FadeSpeed = 1.0f;
    public bool _DeactiateAfterFade;

    private CanvasGroup mCanvasGroup;
    private float mfAlpha = 1.0f;
    private bool mbCanStartFade;
    public CallBack OnCallBack;

    private void OnEnable()
    {
        mCanvasGroup = GetComponent<CanvasGroup>();
        mbCanStartFade = false;
        mCanvasGroup.alpha = 1.0f;
        StartCoroutine(FadeAfterADelay(_Delay));
    }

    private IEnumerator FadeAfterADelay(float pSecs)
    {
        yield return new WaitForSeconds(pSecs);
        StartCoroutine("Fade");
    }

    private IEnumerator CustomUpdate()
    {
        yield return null;
    }

    private IEnumerator Fade()
    {
        var tfAlpha = 1.0f;
        while (tfAlpha > 0)
        {
            // Alpha drops by _FadeSpeed per second, so a speed of 1.0 takes about one second and
            // 2.0 about half that; MoveTowards lands exactly on 0, which ends the loop.
            tfAlpha = Mathf.MoveTowards(tfAlpha, 0f ,Time.deltaTime * _FadeSpeed);
            mCanvasGroup.alpha = tfAlpha;
            yield return null;
        }
        StopCoroutine("Fade");
        // OnCallBack runs only when deactivation is requested, and before SetActive(false).
        if (_DeactiateAfterFade)
        {
            if (OnCallBack != null)
            {
                OnCallBack();
            }
            gameObject.SetActive(false);
        }
    }
}

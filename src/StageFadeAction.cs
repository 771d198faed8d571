using UnityEngine;
using System.Collections;

public class StageFadeAction : MonoBehaviour {

    public GameObject stageFadePanel;
    public TweenAlpha alpha;

    private System.Action funcDone;

    /// <summary>
    /// Shows the panel, plays the fade and calls done after the tween's duration, so done must be non-null. A second
    /// call before the first finishes replaces funcDone for both.
    /// </summary>
    public void FadeIn(System.Action done)
    {
        funcDone = done;
        stageFadePanel.SetActive(true);
        StopCoroutine("DelayInactive");
        StartCoroutine("ProcFadeIn");
    }

    public void FadeOut()
    {
        alpha.PlayReverse();
        // The panel is deactivated only after the reverse tween has had its full duration.
        StartCoroutine("DelayInactive", alpha.duration);
    }

    private IEnumerator ProcFadeIn()
    {
        alpha.PlayForward();
        yield return new WaitForSeconds(alpha.duration);
        funcDone();
    }

    IEnumerator DelayInactive(float duration)
    {
        yield return new WaitForSeconds(duration);
        stageFadePanel.SetActive(false);
        yield return null;
    }
}

/*
 * Opens and closes a tweened popup panel with a dimming backdrop. The close button is enabled 0.4
 * seconds after opening and disabled at once on closing. Both objects are hidden after the
 * 0.4-second reverse tweens.
 */
using UnityEngine;
using System.Collections;

public class StagePanelOnOff : MonoBehaviour {

    public GameObject panel;
    public GameObject alphaPanel;

    public TweenAlpha alpha;
    public TweenPosition position;
    public UIButton closeBtn;

    public void ActivePanel()
    {
        panel.SetActive(true);
        position.PlayForward();
        alphaPanel.SetActive(true);
        alpha.PlayForward();

        StartCoroutine("DelayCloseBtnActive");
    }

    public void InactivePanel()
    {
        StartCoroutine("DelayInactive");
    }

    IEnumerator DelayCloseBtnActive()
    {
        yield return new WaitForSeconds(0.4f);
        closeBtn.enabled = true;
        yield return null;
    }


    IEnumerator DelayInactive()
    {
        closeBtn.enabled = false;
        alpha.PlayReverse();
        position.PlayReverse();
        yield return new WaitForSeconds(0.4f);
        panel.SetActive(false);
        alphaPanel.SetActive(false);
        yield return null;
    }
}

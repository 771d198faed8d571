/*
 * Swaps the timer icon between its running and ended sprites and pulses it with a scale tween.
 * TimeEnd rewinds that tween and disables it.
 */
using UnityEngine;

public class StageTimeValue : MonoBehaviour {

    public UISprite icon;
    public TweenScale scale;

    public void IconTween()
    {
        scale.PlayForward();
    }

    public void TimeStart()
    {
        icon.spriteName = "stage_timeIcon";
    }

    public void TimeEnd()
    {
        scale.ResetToBeginning();
        scale.enabled = false;
        icon.spriteName = "stage_timeIcon2";
    }
}

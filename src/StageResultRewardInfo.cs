/*
 * Shows a localized reward message that fades and scales in, holds for 1.8 seconds, reverses for
 * 0.3 seconds and then hides rewardInfo. The animation starts from OnEnable, while ShowRewardInfo
 * activates the object and picks the text.
 */
using UnityEngine;
using System.Collections;

public class StageResultRewardInfo : MonoBehaviour {

    public GameObject rewardInfo;

    public TweenAlpha alpha;
    public TweenScale scale;

    public UILocalize local;
    public UILabel label;

    public void ShowRewardInfo(int level)
    {
        rewardInfo.SetActive(true);
        LabelChange(level);
    }

    void OnEnable()
    {
        StartCoroutine("ShowAction");
    }

    private void LabelChange(int level)
    {
        // The key is "ShowResultReward" plus the level, so level 2 gives "ShowResultReward2".
        local.key = "ShowResultReward" + level;
        label.text = Localization.Get(local.key);
    }

    IEnumerator ShowAction()
    {
        alpha.PlayForward();
        scale.PlayForward();
        yield return new WaitForSeconds(1.8f);
        alpha.PlayReverse();
        scale.PlayReverse();
        yield return new WaitForSeconds(0.3f);
        rewardInfo.SetActive(false);
        yield return null;
    }
}

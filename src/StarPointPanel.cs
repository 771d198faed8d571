/*
 * Each time the panel is enabled it slides in a star score table for the current stage. The first
 * row is fixed at 1 point, and the next two come from the values CalcStarScore returns.
 * InactivePoint reverses the slide and hides the background after 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class StarPointPanel : MonoBehaviour {

    public GameObject pointBg;
    public TweenPosition position;
    public UILabel[] starPointLabel;

    void OnEnable()
    {
        ActivePoint();
    }

    public void ActivePoint()
    {
        int[] point = GameManager.i.stageManager.CalcStarScore(GameManager.i.stageManager.currentStage);
        starPointLabel[0].text = string.Format(": 1 point");
        starPointLabel[1].text = string.Format(": {0:#,##0} point", point[0]);
        starPointLabel[2].text = string.Format(": {0:#,##0} point", point[1]);
        pointBg.SetActive(true);
        position.PlayForward();
    }

    public void InactivePoint()
    {
        StartCoroutine("DelayAction");
    }

    IEnumerator DelayAction()
    {
        position.PlayReverse();
        yield return new WaitForSeconds(0.4f);
        pointBg.SetActive(false);
        yield return null;
    }
}

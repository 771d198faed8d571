/*
 * Springs the panel to x = tweenTo with strength 10 using NGUI's SpringPanel.
 */
using UnityEngine;

public class TutorialTweenPosition : MonoBehaviour {

    public float tweenTo;
    public GameObject panel;

    public void TweenTutorial()
    {
        SpringPanel.Begin(panel, new Vector3(tweenTo, 0, 0), 10f);
    }
}

/*
 * Opens and closes the daily mission panel with an alpha tween, keeps the close button disabled
 * for 0.2 seconds after opening, and shows progress counted out of three.
 */
using UnityEngine;
using System.Collections;

public class DailyMissionPanel : MonoBehaviour {

	public GameObject panel;
	public UIButton closeBtn;
	public UIButton getBtn;
	public TweenAlpha alpha;
	public DailyMissionItem[] item;
	public UISlider missionProgress;
	public UILabel progressLabel;
	public GameObject doneLabel;

	public void ActivePanel() {
		panel.SetActive(true);
		alpha.enabled = true;
		closeBtn.enabled = false;
		alpha.PlayForward();
		StartCoroutine("DelayCloseBtnActive");
	}
	public void InactivePanel() {
		StartCoroutine("DelayAction");
	}
	IEnumerator DelayCloseBtnActive() {
		yield return new WaitForSeconds(0.2f);
		closeBtn.enabled = true;
		yield return null;
	}
	IEnumerator DelayAction() {
		closeBtn.enabled = false;
		alpha.PlayReverse();
		// Hides the panel only after the reverse fade has had 0.2 seconds to play.
		yield return new WaitForSeconds(0.2f);
		panel.SetActive(false);
		yield return null;
	}
	public void SetProgressBar(int count) {
		if(count == 0) {
			missionProgress.value = 0;
		}
		else {
			// The bar is full at a count of three; for example, 2 gives 2/3f, about 0.667.
			missionProgress.value = count / 3f;
		}

		progressLabel.text = string.Format("{0}/3",count);
	}
}

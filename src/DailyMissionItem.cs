/*
 * Shows one daily mission row: text from the localization entry "DailyMission" plus the index, and
 * a done marker sprite.
 */
using UnityEngine;

public class DailyMissionItem : MonoBehaviour {
	public UILabel label;
	public GameObject sprite;
	public UILocalize localKey;

	public void MissionChange(int i) {
		localKey.key = "DailyMission" + i;
		label.text = Localization.Get(localKey.key);
	}
	public void SetMissionDone(bool isDone) {
		sprite.SetActive(isDone);
	}
}

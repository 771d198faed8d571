/*
 * Shows a localized reward notice for a map section. The notice is placed at the map panel's
 * vertical clip offset, faded in, held for two seconds, faded out and hidden. A request while the
 * notice is visible is ignored, so the sequence never restarts midway. The button's enabled state
 * is set separately.
 */
using UnityEngine;
using System.Collections;

public class SectionReward : MonoBehaviour {

	public GameObject sectionReward;
	public UIPanel mapPanel;
	public TweenAlpha alpha;
	public UILocalize local;
	public UILabel label;
	Vector3 rewardPos;
	public int section;

	UIButton rewardBox;

	void Awake()
	{
		rewardBox = this.GetComponent<UIButton>();
	}

	public void SetBoxButton(bool isOn)
	{
		if (isOn)
		{
			rewardBox.isEnabled = true;
		}
		else
		{
			rewardBox.isEnabled = false;
		}
	}
	
	public void ActiveReward()
	{		
		ActiveCheck();
	}
	
	void LabelChange()
	{
		// The key comes from the section number; for example, section 3 gives "SectionReward3".
		local.key = "SectionReward" + section;	
		label.text = Localization.Get(local.key);
	}
	
	void PositionCheck()
	{
		float posY = mapPanel.clipOffset.y;
		Vector3 rewardPos = new Vector3(6.1f, posY, 0);
		sectionReward.transform.localPosition = rewardPos;
	}
	
	void ActiveCheck()
	{	
		if (sectionReward.activeSelf)
		{
			return;	
		}
		else
		{
			sectionReward.SetActive(true);
			StartCoroutine("ShowReward");
		}
		
	}
	
	IEnumerator ShowReward()
	{	
		LabelChange();
		PositionCheck();
					
		alpha.PlayForward();
		yield return new WaitForSeconds(2.0f); 
		
		alpha.PlayReverse();
		yield return new WaitForSeconds(0.2f); 
		
		// Hiding the notice lets the next ActiveCheck call start the sequence again.
		sectionReward.SetActive(false);
		yield return null;
	}
}

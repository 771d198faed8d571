/*
 * Shows a short text popup that fades in, grows after 0.2 s, holds for one second, then fades out.
 * Enabling the object shows a fixed text.
 */
using UnityEngine;
using System.Collections;

public class IngameItemLabel : MonoBehaviour
{	
	public UILabel label;
	public TweenAlpha alpha;
	public TweenScale scale;

	void OnEnable()
	{
		ItemBuffDesc("Double Score");
	}
	
	public void ItemBuffDesc(string des)
	{
		label.text = des;
		label.enabled = false;
		label.enabled = true;
		StartCoroutine("ShowLable");
	}
	
	IEnumerator ShowLable()
	{	
		alpha.PlayForward();
		yield return new WaitForSeconds(0.2f);	
		scale.PlayForward();
		
		yield return new WaitForSeconds(1);	
		alpha.PlayReverse();
		yield return new WaitForSeconds(0.2f);	
		// The scale is reset only after the 0.2 s fade-out, so the next popup starts from the
		// tween's first scale.
		scale.ResetToBeginning();
		yield return null;
	}
}

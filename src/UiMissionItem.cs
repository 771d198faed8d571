/*
 * Sets a mission entry's state. Unlocking shows the "Unlock" child and hides "Lock". Completing
 * also makes the reward button tappable with the "btn_s" sprite. Finishing or claiming hides the
 * button, and claiming also reports to GameManager.
 */
using UnityEngine;

public class UiMissionItem : MonoBehaviour {

    public GameObject lockObj;
    public GameObject unlockObj;
    public GameObject button;
    public BoxCollider buttonActive;
    public UISprite butonSprite;
    

    public void MissionComplete()
    {
        MissionUnlock();
        buttonActive.enabled = true;
        butonSprite.spriteName = "btn_s";
    }

	public void MissionUnlock()
    {
        // The children are looked up by these exact names.
        transform.FindChild("Unlock").gameObject.SetActive(true);
        transform.FindChild("Lock").gameObject.SetActive(false);
    }

    public void MissionDone()
    {
        MissionUnlock();
        button.SetActive(false);
    }

    public void GetMissionReward()
    {
        button.SetActive(false);
        GameManager.i.MissionComplete();
    }
}

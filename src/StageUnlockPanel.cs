/*
 * On enable, the star button is enabled only when total stars meet the requirement for saved stage
 * 603 (first stageUnlockNeedStar entry) or 605 (second), and the label shows stars/needed. The gem
 * button needs at least 20 gems.
 */
using UnityEngine;

public class StageUnlockPanel : MonoBehaviour {

    public UIButton starBtn;
    public UIButton gemBtn;
    public UILabel label;

    void OnEnable()
    {
        GameInfo gameinfo = DataControl.i.GetGameInfo();
        int stage = gameinfo.GetValue_Int("stage");
        starBtn.isEnabled = false;
        int star = GameManager.i.stageManager.GetTotalStar(stage);
        // Any other stage value leaves the star button disabled and the label unchanged.
        if(stage == 603)
        {
            if(star >= GameManager.i.stageManager.stageUnlockNeedStar[0])
            {
                starBtn.isEnabled = true;
            }

            label.text = string.Format("{0}/{1}", star, GameManager.i.stageManager.stageUnlockNeedStar[0]);
        }
        else if(stage == 605)
        {
          if (star >= GameManager.i.stageManager.stageUnlockNeedStar[1])
          {
              starBtn.isEnabled = true;
          }
          label.text = string.Format("{0}/{1}", star, GameManager.i.stageManager.stageUnlockNeedStar[1]);
        }

        int gem = gameinfo.GetValue_Int("gem");
        if(gem >= 20)
        {
            gemBtn.isEnabled = true;
        }
        else
        {
            gemBtn.isEnabled = false;
        }
    }
}

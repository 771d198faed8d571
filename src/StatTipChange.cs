using UnityEngine;

public class StatTipChange : MonoBehaviour {

    public UISprite statsIcon;
    public UILocalize statsKey;
    public UILabel tipLabel;

    void OnEnable()
    {
        TipChange();
    }

    private void TipChange()
    {
        // Integer Random.Range excludes its upper bound, so rnd is 1 to 10. A draw of 7 selects
        // "stat_7" and "StatTip7".
        int rnd = Random.Range(1, 11);
        statsIcon.spriteName = "stat_" + rnd.ToString();
        statsKey.key = "StatTip" + rnd.ToString();
        tipLabel.text = Localization.Get(statsKey.key);
    }
}

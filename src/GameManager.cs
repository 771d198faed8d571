using UnityEngine;
using System.Collections;

/// <summary>
/// The lobby's hub: the scripts reach the other managers through GameManager.i. Start consumes the
/// store's pending purchases, and the heart timer runs while the stage panel is open.
/// </summary>
public class GameManager : MonoBehaviour {
    public static GameManager i;

    public PopupManager popupManager;
    public StageManager stageManager;
    public IapManager iapManager;
    public StageBtn_Toggle stageBtn;
    public BgmManager bgm;
    public PlayUiSound uiSound;
    public BasePlayer playerControl;

    public int gKey;
    // Seconds a heart takes to refill.
    public int heartTime;
    public int missionRewardGem;

    void Awake()
    {
        i = this;
    }

    void Start()
    {
        popupManager.ShowLoadingPopup(true);
        // Consume reports back through InitSettingDone.
        iapManager.Consume();
    }

    public void InitSettingDone()
    {
        gKey = DataControl.i.GetGameInfo().GetValue_Int("key");
        stageBtn.SetItemCount();
        popupManager.ShowLoadingPopup(false);
        iapManager.GetItemPrice();
    }

    public void PurchaseDone()
    {
        popupManager.gemBuyPanel.SetActive(false);
    }

    public int GetUnixTime()
    {
        return (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public int GetCharacterIndex()
    {
        return DataControl.i.GetGameInfo().GetValue_Int("character");
    }

    public void CheckStageHeart()
    {
        StopCoroutine("ProcStageHeart");
        StartCoroutine("ProcStageHeart");
    }

    public void StopProcStageHeart()
    {
        StopCoroutine("ProcStageHeart");
    }

    /// <summary>
    /// "hearttime" holds the Unix time of the next heart. Each due time adds a heart and sets the
    /// next one a heartTime later, until there are 5.
    /// </summary>
    IEnumerator ProcStageHeart()
    {
        while (stageManager.heart < 5)
        {
            int next = PlayerPrefs.GetInt("hearttime", 0);
            if (next == 0)
            {
                next = GetUnixTime() + heartTime;
                PlayerPrefs.SetInt("hearttime", next);
            }
            if (next <= GetUnixTime())
            {
                stageManager.heart++;
                next = stageManager.heart < 5 ? next + heartTime : 0;
                PlayerPrefs.SetInt("hearttime", next);
                stageBtn.ChangeHeartLabel();
                stageBtn.InitStagePlayBtn();
                continue;
            }
            stageBtn.ChangeTimeLabel(next - GetUnixTime());
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Every stage button's UIToggle calls this on a change; the one turned on becomes the current
    /// stage.
    /// </summary>
    public void ToggleStage()
    {
        if (UIToggle.current.value)
        {
            stageManager.currentStage = UIToggle.current.GetComponent<StageToggleBtn>().stageNumber;
        }
    }

    public void MissionComplete()
    {
        DataControl.i.AddGem(missionRewardGem);
    }
}

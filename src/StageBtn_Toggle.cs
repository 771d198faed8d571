/*
 * Drives the stage-select panel. Opening the toggle slides the panel in and rebuilds the stage
 * buttons, locks, section reward boxes, heart display and key display from the saved "stage"
 * value. Closing it slides the panel out and stops the heart process in GameManager. Saved stages
 * above 600 are special-map values and are mapped onto ordinary button indices before use: 601
 * becomes 0, 603 becomes 20 and 605 becomes 40. The child arrays are gathered once in Start, so
 * the Init methods rely on Start having run.
 */
using UnityEngine;

public class StageBtn_Toggle : MonoBehaviour {

    public UIToggle toggle;
    public GameObject stagePanelAlpha;

    public TweenPosition position;

    [HideInInspector]
    public StageToggleBtn[] stages;
    [HideInInspector]
    public StageLockBtn[] stageUnlock;

    /// <summary>
    /// One entry per block of ten stages: index k is the reward box for the block ending at stage
    /// (k + 1) * 10.
    /// </summary>
    private SectionReward[] sectionRewards;

    public GameObject closeBtn;
    public UIButton giftBtn;
    public GameObject randomItem;
    public UISprite randomBuyItem;
    public GameObject getBtn;
    public GameObject okBtn;

    //하트 라벨
    public UILabel heartLabel;
    public UILabel timeLabel;

    //Heart Buy Panel
    public BoxCollider buyBtn;
    public UIButton heartAdBtn;
    public UIButton playBtn;
    public UILabel heartBuyGemLabel;
    public UIButton getItem_Key_Btn;

    //Item
    public UILabel[] itemCount;
    public BoxCollider[] itemCollider;

    /// <summary>
    /// GetComponentsInChildren without the include-inactive flag returns only active children. Any
    /// button, lock or reward object that is inactive when Start runs is missing from these arrays.
    /// </summary>
    void Start()
    {
        stages = GetComponentsInChildren<StageToggleBtn>();
        sectionRewards = GetComponentsInChildren<SectionReward>();
        stageUnlock = GetComponentsInChildren<StageLockBtn>();
    }

    public void ToggleBtnAction()
    {
        if(toggle.value)
        {
            InitStagePanel();
            TweenIn();
            ChangeHeartLabel();
            GameManager.i.CheckStageHeart();
            InitStagePlayBtn();
            InitUnlockStage();
            InitStageGiftBtn();
            if (GameManager.i.gKey < 1)
            {
                getItem_Key_Btn.isEnabled = false;
            }
            else
            {
                getItem_Key_Btn.isEnabled = true;
            }
            // 대표 스테이지의 프로필 사진을 Toggle On 상태로
            if (GameManager.i.stageManager.currentStage < 600)
            {
                stages[GameManager.i.stageManager.currentStage].SetToggle(true);
            }
            
            // 대표 스테이지가 가운데 오도록
            GameManager.i.stageManager.moveCenter.MoveCenter();


            //섹션 보상 확인
            if (DataControl.i.CheckStageReward())
            {
                GameManager.i.stageManager.stageRewardCount = GetStageRewardCount();

                if (GameManager.i.stageManager.stageRewardCount > 0)
                {
                    if(DataControl.i.ProcStageReward_Gem(GameManager.i.stageManager.GetSectionRewards()) == 0)
                    {
                        GameManager.i.popupManager.ShowCancelPopup(true, PopupType.Stage_Reward);
                    }                    
                }
                else
                {
                    DataControl.i.SetStageReward(1);
                }
            }
            

        }
        else
        {
            TweenOut();
            GameManager.i.StopProcStageHeart();
        }
    }

    /// <summary>
    /// Counts whole ten-stage blocks reached. Saved stage 35 gives 3. Special value 605 becomes
    /// (605 - 601) * 10 = 40, which gives 4.
    /// </summary>
    private int GetStageRewardCount()
    {
        int stage = DataControl.i.GetGameInfo().GetValue_Int("stage");
        if(stage > 600)
        {
            stage -= 601;
            stage *= 10;
        }
        return stage / 10;
    }

    private void TweenIn()
    {
        position.PlayForward();
        stagePanelAlpha.SetActive(true);
        closeBtn.SetActive(true);
    }

    private void TweenOut()
    {
        position.PlayReverse();
        stagePanelAlpha.SetActive(false);
        closeBtn.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the buttons, play state and locks without the slide tween or the reward check, so
    /// it can run while the panel is already open.
    /// </summary>
    public void RefreshUnlockStage()
    {
        InitStagePanel();
        InitStagePlayBtn();
        InitUnlockStage();
        if(GameManager.i.stageManager.currentStage < 600)
        {
            stages[GameManager.i.stageManager.currentStage].SetToggle(true);
        }
        GameManager.i.stageManager.moveCenter.MoveCenter();
    }

    /// <summary>
    /// At saved stage 603 both locks show locked and only the first is tappable. At 605 the first
    /// shows unlocked and only the second is tappable. Other values above 600 change nothing. Below
    /// 600 no lock is tappable: 40 and up unlocks every image, 20 to 39 unlocks only the first, and
    /// lower values lock all.
    /// </summary>
    public void InitUnlockStage()
    {
        int stage = DataControl.i.GetGameInfo().GetValue_Int("stage");
        if(stage > 600)
        {
            if(stage == 605)
            {
                stageUnlock[0].ChangeLockImage(false);
                stageUnlock[0].EnableCollider(false);
                stageUnlock[1].ChangeLockImage(true);
                stageUnlock[1].EnableCollider(true);
            }
            else if(stage == 603)
            {
                stageUnlock[0].ChangeLockImage(true);
                stageUnlock[0].EnableCollider(true);
                stageUnlock[1].ChangeLockImage(true);
                stageUnlock[1].EnableCollider(false);
            }
        }
        else
        {
            for (int i = 0; i < stageUnlock.Length; i++)
            {
                stageUnlock[i].EnableCollider(false);
            }

            if (stage >= 40)
            {
                for (int i = 0; i < stageUnlock.Length; i++)
                {
                    stageUnlock[i].ChangeLockImage(false);
                }
            }
            else if (stage >= 20)
            {
                stageUnlock[0].ChangeLockImage(false);
                stageUnlock[1].ChangeLockImage(true);
            }
            else
            {
                for (int i = 0; i < stageUnlock.Length; i++)
                {
                    stageUnlock[i].ChangeLockImage(true);
                }
            }
        }
    }

    /// <summary>
    /// Indices below the mapped number are switched on and show stars from their best score. The
    /// index equal to it is switched on only for ordinary saved stages, and later indices are
    /// switched off. With saved 603 (mapped to 20), buttons 0-19 show stars and button 20 stays
    /// off.
    /// </summary>
    public void InitStagePanel()
    {
        int stage = DataControl.i.GetGameInfo().GetValue_Int("stage");
  
        // stage가 스페셜맵(스테이지 6 ~ 10)일 경우 스페셜맵 1~5 이미지로 매핑
        int stageNum = stage;
        if (stageNum > 600)
        {
            stageNum -= 601;
            stageNum *= 10;
        }
        
        for (int i = 0; i < stages.Length; i++)
        {
            if(stageNum > i)
            {
                stages[i].OnStageBtn();
                stages[i].StageGetStar(GameManager.i.stageManager.CalcStar(i, DataControl.i.GetStageBestScore(i)));
            }
            else if(stageNum == i && stage < 600)
            {
                stages[i].OnStageBtn();
            }
            else
            {
                stages[i].OffStageBtn();
            }
            
            // Index 0 is skipped so that (i/10) - 1 never becomes negative. Reward boxes for
            // indices 10 and 20 get false once the mapped number reaches them.
            if (i > 0)
            {
                if(i % 10 == 0)
                {
                    if (i <= stageNum)
                    {
                        sectionRewards[(i/10) - 1].SetBoxButton(false);
                    }
                    else
                    {
                        sectionRewards[(i/10) - 1].SetBoxButton(true);
                    }
                }
            }
        }
    }

    public void CloseBtnAction()
    {
        toggle.value = false;
        position.PlayReverse();
        stagePanelAlpha.SetActive(false);
        closeBtn.SetActive(false);
    }

    public void GemBuyAction()
    {
        if(toggle.value)
        {
            CloseBtnAction();
        }
    }

    /// <summary>
    /// At 5 hearts the label reads "max" and the gem price label is left unchanged. Otherwise the
    /// price is 2 gems per missing heart, so 3 hearts gives 4.
    /// </summary>
    public void ChangeHeartLabel()
    {
        if(GameManager.i.stageManager.heart == 5)
        {
            heartLabel.text = "max";
        } 
        else
        {
            heartLabel.text = GameManager.i.stageManager.heart.ToString();
            heartBuyGemLabel.text = string.Format("{0}", (5 - GameManager.i.stageManager.heart) * 2);
        }
    }

    /// <summary>
    /// Splits seconds into a zero-padded minutes:seconds string, so 125 becomes "02:05".
    /// </summary>
    public void ChangeTimeLabel(int time)
    {
        int minute = time / 60;
        int second = time - (minute * 60);
        timeLabel.text = string.Format("{0:D2}:{1:D2}", minute, second);
    }

    /// <summary>
    /// For each of item1 to item3, the label shows the saved count. The collider is enabled only
    /// when that count is positive, so zero or negative counts block taps.
    /// </summary>
    public void SetItemCount()
    {
        GameInfo gameInfo = DataControl.i.GetGameInfo();
        int count = gameInfo.GetValue_Int("item1");
        itemCount[0].text = count.ToString();

        if (count <= 0)
        {
            itemCollider[0].enabled = false;
        }
        else
        {
            itemCollider[0].enabled = true;
        }

        count = gameInfo.GetValue_Int("item2");
        itemCount[1].text = count.ToString();
        if (count <= 0)
        {
            itemCollider[1].enabled = false;
        }
        else
        {
            itemCollider[1].enabled = true;
        }

        count = gameInfo.GetValue_Int("item3");
        itemCount[2].text = count.ToString();
        if (count <= 0)
        {
            itemCollider[2].enabled = false;
        }
        else
        {
            itemCollider[2].enabled = true;
        }
    }

    public void InitRandomItem()
    {
        randomItem.SetActive(true);
        randomBuyItem.gameObject.SetActive(false);
        
        okBtn.SetActive(false);
        getBtn.SetActive(true);
    }

    /// <summary>
    /// Shows the drawn item with sprite "stage_itemSlot" plus the item number, so 3 gives
    /// "stage_itemSlot3", and hides the placeholder.
    /// </summary>
    public void SetRandomItem(int item)
    {
        randomBuyItem.spriteName = "stage_itemSlot" + item.ToString();
        randomBuyItem.MakePixelPerfect();
        randomItem.SetActive(false);
        randomBuyItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// The stored value is a Unix time, and the gift button stays disabled until that time has
    /// passed. The default 0, returned when nothing is saved, enables it. The ad heart button below
    /// follows the same rule with "adhearttime".
    /// </summary>
    public void InitStageGiftBtn()
    {
        int time = PlayerPrefs.GetInt("stagegifttime", 0);
        if(time != 0)
        {
            if (time > GameManager.i.GetUnixTime())
            {
                giftBtn.isEnabled = false;
            }
            else
            {
                giftBtn.isEnabled = true;
            }
        }
        else
        {
            giftBtn.isEnabled = true;
        }
    }

    public void SetGiftBtn(bool isEnable)
    {
        giftBtn.isEnabled = isEnable;
    }

    public void InitHeartAdBtn()
    {
        int time = PlayerPrefs.GetInt("adhearttime", 0);
        if (time != 0)
        {
            if (time > GameManager.i.GetUnixTime())
            {
                heartAdBtn.isEnabled = false;
            }
            else
            {
                heartAdBtn.isEnabled = true;
            }
        }
        else
        {
            heartAdBtn.isEnabled = true;
        }        
    }

    /// <summary>
    /// Opens the heart purchase panel unless hearts equal exactly 5, in which case a Heart_Full
    /// popup appears instead.
    /// </summary>
    public void InitBuyHeart()
    {
        InitHeartAdBtn();
        if (GameManager.i.stageManager.heart != 5)
        {
            GameManager.i.stageManager.heartBuyPanel.GetComponent<StagePanelOnOff>().ActivePanel();
        }
        else
        {
            GameManager.i.popupManager.ShowCancelPopup(true, PopupType.Heart_Full);
        }
    }

    /// <summary>
    /// Play needs at least one heart and a current stage no higher than 600. Special-map values
    /// above 600 disable it even when hearts remain.
    /// </summary>
    public void InitStagePlayBtn()
    {
        if (GameManager.i.stageManager.heart < 1)
        {
            playBtn.isEnabled = false;
        }
        else
        {
            playBtn.isEnabled = true;
            if(GameManager.i.stageManager.currentStage > 600)
            {
                playBtn.isEnabled = false;
            }
        }
    }
}

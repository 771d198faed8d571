/*
 * Holds the saved game behind a static instance. Awake publishes i, and the methods here read and
 * write through a single GameInfo, so gem, stage-reward and best-score updates all end up in
 * PlayerPrefs keys.
 */
using UnityEngine;

public class DataControl : MonoBehaviour {
    public static DataControl i;

    private GameInfo gameInfo = new GameInfo();

    void Awake()
    {
        i = this;
    }

    public GameInfo GetGameInfo()
    {
        return gameInfo;
    }

    public int GetStageBestScore(int stage)
    {
        // The key joins the name and the stage index, so stage 0's best score is stored under
        // "bestscore0"; a score that was never saved reads as 0.
        return gameInfo.GetValue_Int("bestscore" + stage);
    }

    /// <summary>
    /// Adds a bought item's gems, 10 for each 1,000 KRW of its price; an unknown item changes
    /// nothing and gives -1.
    /// </summary>
    public int ProcPurchase(string itemSeq)
    {
        int gem;
        switch (itemSeq)
        {
            case IapManager.IAP_AOS1:
            case IapManager.IAP_IOS1:
                gem = 10;
                break;
            case IapManager.IAP_AOS2:
            case IapManager.IAP_IOS2:
                gem = 50;
                break;
            case IapManager.IAP_AOS3:
            case IapManager.IAP_IOS3:
                gem = 100;
                break;
            case IapManager.IAP_AOS4:
            case IapManager.IAP_IOS4:
                gem = 200;
                break;
            case IapManager.IAP_AOS5:
            case IapManager.IAP_IOS5:
                gem = 400;
                break;
            default:
                return -1;
        }
        AddGem(gem);
        return 0;
    }

    public bool CheckStageReward()
    {
        // A saved 0, which is also the value when the key was never written, means the reward is
        // still open; ProcStageReward_Gem writes 1 to close it.
        return gameInfo.GetValue_Int("stagereward") == 0;
    }

    public void SetStageReward(int value)
    {
        gameInfo.SetValue_Int("stagereward", value);
    }

    public int ProcStageReward_Gem(int gem)
    {
        AddGem(gem);
        SetStageReward(1);
        return 0;
    }

    public void AddGem(int gem)
    {
        // The count is read, added to and written back; for example, 30 saved plus 50 bought gives
        // 80.
        gameInfo.SetValue_Int("gem", gameInfo.GetValue_Int("gem") + gem);
    }
}

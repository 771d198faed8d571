using UnityEngine;

public class StageManager : MonoBehaviour {
    // The saved "stage"; codes above 600 stand for the bonus maps.
    public int currentStage;
    public int heart;
    [HideInInspector]
    public int stageRewardCount;
    public GameObject heartBuyPanel;
    public StageMoveCenter moveCenter;

    // The last run's, shown by the result.
    public float timeValue;
    public float coinValue;

    // Stars each bonus map needs.
    public int[] stageUnlockNeedStar;
    // Gems of each 10-stage section.
    public int[] sectionReward;
    // The 2- and 3-star scores of the first stage; stage n needs n + 1 times as much.
    public int[] starScore;

    void Start()
    {
        currentStage = DataControl.i.GetGameInfo().GetValue_Int("stage");
    }

    public int GetSectionRewards()
    {
        int gem = 0;
        for (int i = 0; i < stageRewardCount; i++)
        {
            gem += sectionReward[i];
        }
        return gem;
    }

    public int[] CalcStarScore(int stage)
    {
        return new int[] { starScore[0] * (stage + 1), starScore[1] * (stage + 1) };
    }

    public int CalcStar(int stage, int score)
    {
        int[] point = CalcStarScore(stage);
        if (score < 1)
        {
            return 0;
        }
        if (score < point[0])
        {
            return 1;
        }
        if (score < point[1])
        {
            return 2;
        }
        return 3;
    }

    /// <summary>
    /// Stars of the cleared stages by their best scores; a code above 600 stands for
    /// (code - 601) * 10 cleared stages.
    /// </summary>
    public int GetTotalStar(int stage)
    {
        if (stage > 600)
        {
            stage = (stage - 601) * 10;
        }
        int star = 0;
        for (int i = 0; i < stage; i++)
        {
            star += CalcStar(i, DataControl.i.GetStageBestScore(i));
        }
        return star;
    }
}

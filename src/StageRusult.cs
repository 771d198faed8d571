/*
 * Fills the stage result screen with labels, a clear or fail ribbon with matching music and
 * particles, and stars that appear one at a time. OnEnable resets the stars and animates them
 * using the count stored by SetStar. SetStar therefore has to run before the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class StageRusult : MonoBehaviour {

    public GameObject[] star;
    public UISprite resultSprite;

    public UILabel level;
    public UILabel score;
    public UILabel bestScore;
    public UILabel dayLabel;
    public UILabel timeLabel;
    public UILabel coinLabel;

    public GameObject addDayBtn;
    public GameObject addDayEffect;

    public GameObject particle1;
    public GameObject particle2;

    private int stars;

    public StageResultRewardInfo stageResultRewardInfo;

    void OnEnable()
    {
        for(int i = 0; i < 3; i++)
        {
            star[i].SetActive(false);
        }
        StarGet();
        if (addDayEffect.activeSelf)
        {
            addDayEffect.SetActive(false);
        }
    }

    public void ChangeTime()
    {
        timeLabel.text = string.Format("{0:F1}", GameManager.i.stageManager.timeValue);
    }

    public void ChangeCoin()
    {
        // coinValue is a fraction shown as a whole percent, truncated by the int cast, so 1.25
        // shows "125%".
        int coin = (int)(GameManager.i.stageManager.coinValue * 100.0f);
        coinLabel.text = string.Format("{0}%", coin);
    }

    public void ChangeLevel(int stage)
    {
        // The stage argument is zero-based, so 0 displays "Level 1".
        level.text = string.Format("Level {0}", stage + 1);
    }

    public void ChangeScore(int value)
    {
        score.text = string.Format("{0:#,##0}", value);
    }

    public void ChangeBestScore(int value)
    {
        bestScore.text = string.Format("{0:#,##0}", value);
    }

    public void ChangeDay(int value)
    {
        dayLabel.text = string.Format("{0:#,##0}", value);
    }

    public void ResultSpriteChange(bool result)
    {
        if(result)
        {
            resultSprite.spriteName = "stage_ribbonClear";
            resultSprite.MakePixelPerfect();
            GameManager.i.bgm.PlayBgm(8);
        }
        else
        {
            resultSprite.spriteName = "stage_ribbonFail";
            resultSprite.MakePixelPerfect();
            GameManager.i.bgm.PlayBgm(9);
        }

        ActiveParticle(result);
    }

    public void SetStar(int num)
    {
        stars = num;
    }

    private void StarGet()
    {
        StartCoroutine("StarActive", stars);
    }

    private void ActiveParticle(bool isActive)
    {
        particle1.SetActive(isActive);
        particle2.SetActive(isActive);
    }

    /// <summary>
    /// Each star appears 0.5 seconds after the previous one, and the sound pitch rises by 0.2 per
    /// star (1.0, 1.2, 1.4). num must not exceed the length of star.
    /// </summary>
    IEnumerator StarActive(int num)
    {
        float pitch = 1.0f;
        for (int i = 0; i < num; i++)
        {
            star[i].SetActive(true);
            GameManager.i.uiSound.StageStarSound(pitch);
            pitch += 0.2f;
            yield return new WaitForSeconds(0.5f);
        }
        yield return null;
    }

    public void ActiveAddDayBtn()
    {
        addDayBtn.SetActive(true);
    }

    public void InactiveAddDayBtn()
    {
        addDayBtn.SetActive(false);
    }

    public void AddDayEffect()
    {
        StartCoroutine("ShowEffect");
    }

    IEnumerator ShowEffect()
    {
        addDayEffect.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        addDayEffect.SetActive(false);
        yield return null;
    }
}

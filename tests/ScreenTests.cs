/*
 * Exercises the lobby's mission panels and the stage's result, timer and fade screens, building
 * each from a bare component with its fields wired to child parts. Some objects are never woken
 * and are driven only by direct calls, others are woken after their fields are set, and some are
 * woken first. Host.Run passes engine time so that timed reveals, tweens and callbacks can be
 * checked on both sides of their deadline. Tests that use the game manager's sounds or gems load
 * the lobby first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest {
    /// <summary>
    /// Missions done out of three and the bar value to expect.
    /// </summary>
    [Theory]
    [InlineData(0, 0f)]
    [InlineData(1, 1 / 3f)]
    [InlineData(2, 2 / 3f)]
    [InlineData(3, 1f)]
    public void DailyMissionProgressFillsInThirds(int count, float bar)
    {
        DailyMissionPanel daily = Make<DailyMissionPanel>();
        daily.missionProgress = Part<UISlider>(daily);
        daily.progressLabel = Part<UILabel>(daily);
        // The panel is never woken, so this call alone must fill the bar; values are compared to
        // four decimals.
        daily.SetProgressBar(count);
        Assert.Equal(bar, daily.missionProgress.value, 4);
        Assert.Equal(count + "/3", daily.progressLabel.text);
    }

    [Fact]
    public void DailyMissionItemsShowTheirMissionAndMark()
    {
        DailyMissionItem item = Make<DailyMissionItem>();
        item.label = Part<UILabel>(item);
        item.localKey = item.label.gameObject.AddComponent<UILocalize>();
        item.sprite = new GameObject("Done");
        item.sprite.SetActive(false);
        // Mission 3's text comes from localization through the item's UILocalize.
        item.MissionChange(3);
        Assert.Equal("Clear a stage.", item.label.text);
        item.SetMissionDone(true);
        Assert.True(item.sprite.activeSelf);
    }

    [Fact]
    public void MissionItemsUnlockCompleteAndReward()
    {
        Lobby("gem=1");
        UiMissionItem item = Make<UiMissionItem>();
        // The test names the parts Lock and Unlock and expects MissionComplete to switch them.
        GameObject locked = Part<UISprite>(item, "Lock").gameObject;
        GameObject unlocked = Part<UISprite>(item, "Unlock").gameObject;
        unlocked.SetActive(false);
        item.button = Part<UIButton>(item, "Button").gameObject;
        item.buttonActive = item.button.AddComponent<BoxCollider>();
        item.buttonActive.enabled = false;
        item.butonSprite = item.button.AddComponent<UISprite>();
        item.MissionComplete();
        Assert.True(unlocked.activeSelf && item.buttonActive.enabled);
        Assert.False(locked.activeSelf);
        // A finished mission turns on its button collider and shows the btn_s sprite.
        Assert.Equal("btn_s", item.butonSprite.spriteName);
        // Collecting adds 5 gems to the saved 1 and hides the button.
        item.GetMissionReward();
        Assert.False(item.button.activeSelf);
        Assert.Equal(6, Gem);
    }

    /// <summary>
    /// Builds a result screen with every field set but leaves it inactive, so each test can call
    /// its methods before it wakes.
    /// </summary>
    private static StageRusult Result()
    {
        StageRusult result = Make<StageRusult>();
        result.star = new[] { new GameObject("Star1"), new GameObject("Star2"), new GameObject("Star3") };
        result.resultSprite = Part<UISprite>(result);
        result.level = Part<UILabel>(result);
        result.score = Part<UILabel>(result);
        result.timeLabel = Part<UILabel>(result);
        result.coinLabel = Part<UILabel>(result);
        result.addDayBtn = new GameObject("AddDay");
        result.addDayEffect = new GameObject("Effect");
        result.particle1 = new GameObject("P1");
        result.particle2 = new GameObject("P2");
        return result;
    }

    [Fact]
    public void TheResultShowsTheRunAndRevealsItsStars()
    {
        Lobby();
        GameManager.i.stageManager.timeValue = 12.34f;
        GameManager.i.stageManager.coinValue = 0.999f;
        StageRusult result = Result();
        // Levels count from 0, so 0 shows as Level 1.
        result.ChangeLevel(0);
        result.ChangeScore(12345);
        result.ChangeTime();
        result.ChangeCoin();
        // The score gets thousands separators, 12.34 seconds shows as 12.3, and 0.999 shows as
        // 99%, not 100%.
        Assert.Equal(new[] { "Level 1", "12,345", "12.3", "99%" }, new[] { result.level, result.score, result.timeLabel, result.coinLabel }.Select(l => l.text));
        // A failed run shows the fail ribbon, plays bgm9 and keeps the particles off; a clear
        // plays bgm8 and turns both on.
        result.ResultSpriteChange(false);
        Assert.Equal("stage_ribbonFail", result.resultSprite.spriteName);
        Assert.Equal("bgm9", GameManager.i.bgm.GetComponent<AudioSource>().clip.name);
        Assert.False(result.particle1.activeSelf);
        result.ResultSpriteChange(true);
        Assert.Equal("bgm8", GameManager.i.bgm.GetComponent<AudioSource>().clip.name);
        Assert.True(result.particle1.activeSelf && result.particle2.activeSelf);

        AudioSource sound = GameManager.i.uiSound.GetComponent<AudioSource>();
        // Stars are set before waking; waking shows one star at pitch 1.0 and each further 0.5
        // seconds adds a star and 0.2 to the pitch.
        result.SetStar(3);
        result.gameObject.SetActive(true);
        Assert.Equal(1, result.star.Count(s => s.activeSelf));
        Assert.Equal(1.0f, sound.pitch);
        Host.Run(0.5f);
        Assert.Equal(2, result.star.Count(s => s.activeSelf));
        Assert.Equal(1.2f, sound.pitch, 4);
        Host.Run(0.5f);
        Assert.Equal(3, result.star.Count(s => s.activeSelf));
        Assert.Equal(1.4f, sound.pitch, 4);

        result.AddDayEffect();
        // The extra day effect shows for about three seconds: still on at 2.9 and off by 3.1.
        Host.Run(2.9f);
        Assert.True(result.addDayEffect.activeSelf);
        Host.Run(0.2f);
        Assert.False(result.addDayEffect.activeSelf);
        result.InactiveAddDayBtn();
        Assert.False(result.addDayBtn.activeSelf);
    }

    [Fact]
    public void TheResultRewardInfoShowsItsLevelThenHides()
    {
        StageResultRewardInfo info = Make<StageResultRewardInfo>();
        // The info object is the component's own object, so hiding it hides the whole component.
        info.rewardInfo = info.gameObject;
        info.alpha = Part<TweenAlpha>(info);
        info.scale = Part<TweenScale>(info);
        info.label = Part<UILabel>(info);
        info.local = info.label.gameObject.AddComponent<UILocalize>();
        // Reward level 2 is the silver text, shown for between 2.0 and 2.2 seconds.
        info.ShowRewardInfo(2);
        Assert.Equal("You earned a silver reward.", info.label.text);
        Host.Run(2.0f);
        Assert.True(info.rewardInfo.activeSelf);
        Host.Run(0.2f);
        Assert.False(info.rewardInfo.activeSelf);
    }

    [Fact]
    public void TheTimeIconSwapsAndTweens()
    {
        StageTimeValue time = Make<StageTimeValue>();
        // Waking happens before the fields are set, so methods called later must use the fields as
        // they are then.
        time.gameObject.SetActive(true);
        time.icon = Part<UISprite>(time);
        time.scale = Part<TweenScale>(time);
        time.scale.to = new Vector3(2, 2, 1);
        time.scale.enabled = false;
        time.TimeStart();
        Assert.Equal("stage_timeIcon", time.icon.spriteName);
        // The tween is expected to reach its target scale of 2 within 1.1 seconds.
        time.IconTween();
        Host.Run(1.1f);
        Assert.Equal(2, time.scale.transform.localScale.x);
        // Ending resets the scale to 1, stops the tween and swaps the icon.
        time.TimeEnd();
        Assert.Equal(1, time.scale.transform.localScale.x);
        Assert.False(time.scale.enabled);
        Assert.Equal("stage_timeIcon2", time.icon.spriteName);
    }

    [Fact]
    public void FadeInCallsBackAfterTheTweenAndFadeOutHides()
    {
        StageFadeAction fade = Make<StageFadeAction>();
        fade.gameObject.SetActive(true);
        fade.stageFadePanel = new GameObject("Fade");
        fade.alpha = Part<TweenAlpha>(fade);
        // With a half-second tween the callback must not run by 0.4 seconds but must by 0.55.
        fade.alpha.duration = 0.5f;
        bool done = false;
        fade.FadeIn(() => done = true);
        Host.Run(0.4f);
        Assert.False(done);
        Host.Run(0.15f);
        Assert.True(done);
        fade.FadeOut();
        // The fade panel stays shown through the fade out and is hidden only when it ends.
        Host.Run(0.4f);
        Assert.True(fade.stageFadePanel.activeSelf);
        Host.Run(0.15f);
        Assert.False(fade.stageFadePanel.activeSelf);
        done = false;
        // Fading in shows the panel at once.
        fade.FadeIn(() => done = true);
        Assert.True(fade.stageFadePanel.activeSelf);
        // A fade out started between two fade ins must not hide the panel: after the last fade in
        // the callback runs and the panel is still shown.
        fade.FadeOut();
        fade.FadeIn(() => done = true);
        Host.Run(0.6f);
        Assert.True(done);
        Assert.True(fade.stageFadePanel.activeSelf);
    }
}

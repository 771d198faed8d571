/*
 * Loads the lobby from a saved game with Lobby, then checks how the stage panel reads the saved
 * stage, best scores, items, gems and timers and how it reacts to taps and clicks. Stage values
 * like 603 and 605 are fed in alongside plain stage numbers, and each case pins the exact result
 * the panel must show for them. Times are saved as Unix seconds relative to Now, so timers can be
 * due, close or far off. Host.Run lets tweens and timers move before the checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest {
    /// <summary>
    /// Shortcut to the game's stage manager, which holds hearts and the chosen stage.
    /// </summary>
    private static StageManager Stage { get { return GameManager.i.stageManager; } }

    /// <summary>
    /// Each row closes the panel a different way: tapping the toggle again, the close button, or
    /// the panel's gem purchase action.
    /// </summary>
    [Theory]
    [InlineData("StageToggle", "OnClick")]
    [InlineData("CloseBtn", "OnClick")]
    [InlineData("StagePanel", "GemBuyAction")]
    public void TheStagePanelOpensOnItsToggleAndCloses(string close, string message)
    {
        StageBtn_Toggle panel = Lobby("stage=5", "key=1");
        Stage.heart = 3;
        // A heart due in 65 seconds shows as 01:05, or 01:04 if a second passes before the label
        // is read.
        PlayerPrefs.SetInt("hearttime", Now + 65);
        panel.toggle.SendMessage("OnClick");
        Assert.True(panel.stagePanelAlpha.activeSelf && panel.closeBtn.activeSelf);
        Assert.Equal("3", panel.heartLabel.text);
        Assert.Contains(panel.timeLabel.text, new[] { "01:05", "01:04" });
        Assert.True(panel.playBtn.isEnabled && panel.giftBtn.isEnabled && panel.getItem_Key_Btn.isEnabled);
        // Stage 5 was saved, so its toggle must be the one selected.
        Assert.True(panel.stages[5].GetComponent<UIToggle>().value);
        Host.Run(2);
        Assert.Equal(-750, Stage.moveCenter.panel.transform.localPosition.y);

        Scenes.root.transform.FindChild(close).SendMessage(message);
        // Closing must turn off the toggle, the dimming panel and the close button together.
        Assert.False(panel.toggle.value || panel.stagePanelAlpha.activeSelf || panel.closeBtn.activeSelf);
        // The heart is past due, yet after 1.5 seconds the count must still be 3 once the panel is
        // closed.
        PlayerPrefs.SetInt("hearttime", Now - 1);
        Host.Run(1.5f);
        Assert.Equal(3, Stage.heart);
    }

    /// <summary>
    /// Saved stage, the last stage that must be open, and how many sections must count as done.
    /// </summary>
    [Theory]
    [InlineData(12, 12, 10)]
    [InlineData(603, 19, 20)]
    [InlineData(605, 39, 40)]
    public void StageButtonsOpenTheClearedStagesAndTheNext(int stage, int lastOpen, int sectionsDone)
    {
        // A best score of 5000 must give three stars and 1500 one star; stage 2 has no score and
        // no stars.
        StageBtn_Toggle panel = Lobby("stage=" + stage, "bestscore0=5000", "bestscore1=1500");
        panel.InitStagePanel();
        int[] stars = { 3, 1, 0 };
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(stars[i], panel.stages[i].stars.Count(s => s.activeSelf));
        }
        // The last open stage uses the open sprite, and the one after it the closed sprite with
        // its collider off, so it cannot be tapped.
        Assert.Equal("stage_btn2", panel.stages[lastOpen].GetComponent<UISprite>().spriteName);
        Assert.Equal("stage_btn1", panel.stages[lastOpen + 1].GetComponent<UISprite>().spriteName);
        Assert.False(panel.stages[lastOpen + 1].GetComponent<BoxCollider>().enabled);
        SectionReward[] boxes = panel.GetComponentsInChildren<SectionReward>();
        for (int k = 0; k < boxes.Length; k++)
        {
            // Box k stays clickable only while (k + 1) * 10 exceeds the sections done: with 20
            // done, boxes 0 and 1 are off and box 2 is on.
            Assert.Equal((k + 1) * 10 > sectionsDone, boxes[k].GetComponent<UIButton>().isEnabled);
        }
    }

    /// <summary>
    /// Stage 10 leaves both maps locked, 25 opens the first and 45 both; for 603 and 605 the
    /// sprites and colliders must match the values in each row.
    /// </summary>
    [Theory]
    [InlineData(10, "stage_maplock", "stage_maplock", false, false)]
    [InlineData(25, "stage_mapUnlock", "stage_maplock", false, false)]
    [InlineData(45, "stage_mapUnlock", "stage_mapUnlock", false, false)]
    [InlineData(603, "stage_maplock", "stage_maplock", true, false)]
    [InlineData(605, "stage_mapUnlock", "stage_maplock", false, true)]
    public void BonusMapLocksFollowTheStage(int stage, string first, string second, bool firstClickable, bool secondClickable)
    {
        StageBtn_Toggle panel = Lobby("stage=" + stage);
        panel.InitUnlockStage();
        Assert.Equal(first, panel.stageUnlock[0].GetComponent<UISprite>().spriteName);
        Assert.Equal(second, panel.stageUnlock[1].GetComponent<UISprite>().spriteName);
        Assert.Equal(firstClickable, panel.stageUnlock[0].GetComponent<BoxCollider>().enabled);
        Assert.Equal(secondClickable, panel.stageUnlock[1].GetComponent<BoxCollider>().enabled);
    }

    /// <summary>
    /// The gem reward each saved stage must give on opening the panel, 0 for stage 5.
    /// </summary>
    [Theory]
    [InlineData(5, 0)]
    [InlineData(25, 30)]
    [InlineData(603, 30)]
    [InlineData(605, 100)]
    public void FinishedSectionsAreRewardedOnce(int stage, int gem)
    {
        StageBtn_Toggle panel = Lobby("stage=" + stage);
        panel.toggle.value = true;
        Assert.Equal(gem, Gem);
        // The popup shows only when gems were paid out.
        Assert.Equal(gem > 0, GameManager.i.popupManager.cancelPopup.activeSelf);
        // The reward is marked as given even when it was zero gems.
        Assert.Equal(1, PlayerPrefs.GetInt("stagereward"));
        // Reopening after closing must not pay the reward a second time.
        panel.CloseBtnAction();
        panel.toggle.value = true;
        Assert.Equal(gem, Gem);
    }

    [Fact]
    public void HeartsShowTheirCountAndPrice()
    {
        // A fresh lobby has full hearts, which shows as max instead of a number.
        StageBtn_Toggle panel = Lobby();
        panel.ChangeHeartLabel();
        Assert.Equal("max", panel.heartLabel.text);
        Stage.heart = 2;
        panel.ChangeHeartLabel();
        Assert.Equal("2", panel.heartLabel.text);
        // With 2 hearts the refill price must read 6.
        Assert.Equal("6", panel.heartBuyGemLabel.text);
    }

    [Fact]
    public void TheHeartTimerAddsADueHeartUpToFive()
    {
        StageBtn_Toggle panel = Lobby();
        Stage.heart = 3;
        // A past due time must add one heart and set the next due time about 600 seconds ahead;
        // the 598 lower bound allows for the clock ticking during the test.
        PlayerPrefs.SetInt("hearttime", Now - 1);
        GameManager.i.CheckStageHeart();
        Assert.Equal(4, Stage.heart);
        Assert.Equal("4", panel.heartLabel.text);
        Assert.InRange(PlayerPrefs.GetInt("hearttime") - Now, 598, 600);
        // A due time of now is reached within 1.1 seconds, bringing the hearts to 5, which shows
        // as max.
        PlayerPrefs.SetInt("hearttime", Now);
        Host.Run(1.1f);
        Assert.Equal(5, Stage.heart);
        Assert.Equal("max", panel.heartLabel.text);
        // At 5 hearts a due timer must add nothing more.
        PlayerPrefs.SetInt("hearttime", Now - 1);
        Host.Run(1.1f);
        Assert.Equal(5, Stage.heart);
    }

    /// <summary>
    /// Hearts, chosen stage, and whether play must be enabled: no hearts or stage 603 turn it off.
    /// </summary>
    [Theory]
    [InlineData(0, 5, false)]
    [InlineData(3, 5, true)]
    [InlineData(3, 603, false)]
    public void ThePlayButtonNeedsAHeartAndAPlainStage(int heart, int stage, bool on)
    {
        StageBtn_Toggle panel = Lobby();
        Stage.heart = heart;
        Stage.currentStage = stage;
        panel.InitStagePlayBtn();
        Assert.Equal(on, panel.playBtn.isEnabled);
    }

    [Fact]
    public void ItemCountsTurnEmptyItemsOff()
    {
        // Item 2 has no saved count, so it reads 0 and its collider is off.
        StageBtn_Toggle panel = Lobby("item1=2", "item3=1");
        Assert.Equal(new[] { "2", "0", "1" }, panel.itemCount.Select(l => l.text));
        Assert.Equal(new[] { true, false, true }, panel.itemCollider.Select(c => c.enabled));
    }

    [Fact]
    public void TheRandomItemShowsItsSlot()
    {
        StageBtn_Toggle panel = Lobby();
        panel.InitRandomItem();
        // Before a pick the random slot and get button show, the bought item and ok button do not.
        Assert.True(panel.randomItem.activeSelf && panel.getBtn.activeSelf);
        Assert.False(panel.randomBuyItem.gameObject.activeSelf || panel.okBtn.activeSelf);
        // Picking slot 2 shows its sprite and hides the unpicked random slot.
        panel.SetRandomItem(2);
        Assert.Equal("stage_itemSlot2", panel.randomBuyItem.spriteName);
        Assert.True(panel.randomBuyItem.gameObject.activeSelf);
        Assert.False(panel.randomItem.activeSelf);
    }

    /// <summary>
    /// Offset in seconds from now, with 0 meaning no time saved, and whether both buttons must be
    /// on.
    /// </summary>
    [Theory]
    [InlineData(0, true)]
    [InlineData(-100, true)]
    [InlineData(100, false)]
    public void GiftAndHeartAdButtonsWaitForTheirTime(int after, bool on)
    {
        StageBtn_Toggle panel = Lobby();
        // A zero row saves 0 itself rather than the current time.
        int time = after == 0 ? 0 : Now + after;
        PlayerPrefs.SetInt("stagegifttime", time);
        PlayerPrefs.SetInt("adhearttime", time);
        panel.InitStageGiftBtn();
        panel.InitHeartAdBtn();
        Assert.Equal(on, panel.giftBtn.isEnabled);
        Assert.Equal(on, panel.heartAdBtn.isEnabled);
    }

    [Fact]
    public void BuyHeartOpensThePanelUnlessFull()
    {
        StageBtn_Toggle panel = Lobby();
        PopupManager popup = GameManager.i.popupManager;
        panel.buyBtn.SendMessage("OnClick");
        // With full hearts the buy button only shows a message popup.
        Assert.Equal("Your hearts are already full.", popup.cancelLabel.text);
        Assert.True(popup.cancelPopup.activeSelf);
        Stage.heart = 4;
        panel.buyBtn.SendMessage("OnClick");
        // Below full, the same click opens the heart purchase panel.
        Assert.True(Stage.heartBuyPanel.GetComponent<StagePanelOnOff>().panel.activeSelf);
    }

    [Fact]
    public void TappingAStageChoosesIt()
    {
        StageBtn_Toggle panel = Lobby("stage=13");
        panel.toggle.SendMessage("OnClick");
        // Stage 30 is closed: its tap leaves the choice as it was.
        foreach (int n in new[] { 8, 3, 8, 29 })
        {
            // Tapping the same stage again keeps it chosen.
            panel.stages[n].SendMessage("OnClick");
            Assert.Equal(n == 29 ? 8 : n, Stage.currentStage);
        }
    }

    [Fact]
    public void TheSectionRewardShowsOnceAtTheMapOffset()
    {
        StageBtn_Toggle panel = Lobby();
        // The second section box, whose text must name section 2.
        SectionReward box = panel.GetComponentsInChildren<SectionReward>()[1];
        // The reward popup must appear at the map's current clip offset height, here 300.
        box.mapPanel.clipOffset = new Vector2(0, 300);
        box.SendMessage("OnClick");
        Assert.True(box.sectionReward.activeSelf);
        Assert.Equal(new Vector3(6.1f, 300, 0), box.sectionReward.transform.localPosition);
        Assert.Equal("Clear section 2 to get gems.", box.label.text);
        // A second click after 1.5 seconds must hide the popup within 0.8 seconds.
        Host.Run(1.5f);
        box.SendMessage("OnClick");
        Host.Run(0.8f);
        Assert.False(box.sectionReward.activeSelf);
    }

    [Theory]
    [InlineData(603, 20, 20, "60/45", true, true)]
    [InlineData(605, 20, 19, "60/90", false, false)]
    public void TheUnlockPanelWeighsStarsAndGems(int stage, int cleared, int gem, string label, bool starOn, bool gemOn)
    {
        Lobby("stage=" + stage, "gem=" + gem);
        // A best score of 100000 on each of 20 stages makes the 60 stars shown in both label rows.
        for (int i = 0; i < cleared; i++)
        {
            PlayerPrefs.SetInt("bestscore" + i, 100000);
        }
        StageUnlockPanel unlock = Make<StageUnlockPanel>();
        unlock.starBtn = Part<UIButton>(unlock);
        unlock.gemBtn = Part<UIButton>(unlock);
        unlock.label = Part<UILabel>(unlock);
        unlock.gameObject.SetActive(true);
        // Stage 603 asks for 45 stars and 605 for 90; 20 gems must be enough for the first case
        // and 19 too few for the second.
        Assert.Equal(label, unlock.label.text);
        Assert.Equal(starOn, unlock.starBtn.isEnabled);
        Assert.Equal(gemOn, unlock.gemBtn.isEnabled);
    }

    [Fact]
    public void StarPointsShowTheCurrentStagesThresholds()
    {
        // Stage 2's star thresholds must read 1, 3,000 and 6,000 points.
        Lobby("stage=2");
        StarPointPanel points = Make<StarPointPanel>();
        points.pointBg = new GameObject("Bg");
        points.position = Part<TweenPosition>(points);
        points.starPointLabel = new[] { Part<UILabel>(points), Part<UILabel>(points), Part<UILabel>(points) };
        points.gameObject.SetActive(true);
        Assert.Equal(new[] { ": 1 point", ": 3,000 point", ": 6,000 point" }, points.starPointLabel.Select(l => l.text));
        // The background must still show at 0.3 seconds and be gone by 0.5.
        points.InactivePoint();
        Host.Run(0.3f);
        Assert.True(points.pointBg.activeSelf);
        Host.Run(0.2f);
        Assert.False(points.pointBg.activeSelf);
    }

    [Fact]
    public void PanelsFreeTheirCloseButtonAfterTheirTween()
    {
        Lobby();
        StagePanelOnOff heartBuy = Stage.heartBuyPanel.GetComponent<StagePanelOnOff>();
        heartBuy.ActivePanel();
        // The close button must stay off until the opening tween ends, after 0.3 and by 0.5
        // seconds.
        Host.Run(0.3f);
        Assert.False(heartBuy.closeBtn.enabled);
        Host.Run(0.2f);
        Assert.True(heartBuy.closeBtn.enabled && heartBuy.panel.activeSelf);
        heartBuy.closeBtn.SendMessage("OnClick");
        // Clicking close disables the button at once, so the close cannot be started twice.
        Assert.False(heartBuy.closeBtn.enabled);
        Host.Run(0.5f);
        Assert.False(heartBuy.panel.activeSelf || heartBuy.alphaPanel.activeSelf);

        DailyMissionPanel daily = Make<DailyMissionPanel>();
        // This panel wakes before its fields are set, so its methods must work on fields set after
        // waking.
        daily.gameObject.SetActive(true);
        daily.panel = new GameObject("Panel");
        daily.alpha = Part<TweenAlpha>(daily);
        daily.closeBtn = Part<UIButton>(daily);
        daily.ActivePanel();
        // Its close button is off while opening and on again within 0.25 seconds.
        Assert.False(daily.closeBtn.enabled);
        Host.Run(0.25f);
        Assert.True(daily.closeBtn.enabled);
        daily.InactivePanel();
        Host.Run(0.25f);
        Assert.False(daily.panel.activeSelf);
    }
}

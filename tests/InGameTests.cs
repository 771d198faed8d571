/*
 * Drives in-game components one at a time through the engine: each test builds a component with
 * Make, wires its fields to child parts from Part, wakes it with SetActive(true), then calls its
 * methods and lets Host.Run pass seconds of engine time before checking positions, sprites, labels
 * and states. Fields are set while the object is still inactive, so they are in place when it
 * wakes. The camera, backgrounds, animator behaviours, obstacle data, labels, balloons, tips,
 * title buttons, particles and the web view manager are each covered by their own test.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;

public class InGameTests : GameTest {
    [Fact]
    public void TheCameraStepsSlidesReturnsAndDrops()
    {
        // The camera starts at z -10; the final Init must bring it back to exactly this position.
        CameraControl cam = Make<CameraControl>();
        cam.transform.position = new Vector3(0, 0, -10);
        cam.moveHeight = 2;
        cam.moveMaxLimit = 5;
        cam.dieMoveTime = 1;
        // A linear 0 to 1 curve makes progress through a move equal to elapsed time over its
        // duration, so midpoints can be checked by value.
        cam.moveCurve = cam.returnCurve = AnimationCurve.Linear(0, 0, 1, 1);
        cam.gameObject.SetActive(true);
        // Three steps of moveHeight 2 would reach -6, so the expected -5 shows moveMaxLimit
        // capping the descent.
        for (int i = 0; i < 3; i++)
        {
            cam.MoveStart();
            cam.Move(1, false);
        }
        Assert.Equal(-5, cam.transform.position.y);
        // A slide that would go further down than the limit is refused and the position stays at
        // -5.
        Assert.False(cam.SlideMove(-3));
        Assert.Equal(-5, cam.transform.position.y);
        // Sliding by 10 from -5 is accepted, and the expected 0 shows the camera does not rise
        // above its start.
        Assert.True(cam.SlideMove(10));
        Assert.Equal(0, cam.transform.position.y);
        cam.SlideMove(-4);
        // ReturnZero from -4 is expected at about -2 after one second and at 0 after 2.1 seconds
        // on the linear curve.
        cam.ReturnZero();
        Host.Run(1);
        Assert.InRange(cam.transform.position.y, -2.1f, -1.9f);
        Host.Run(1.1f);
        Assert.Equal(0, cam.transform.position.y);
        // With dieMoveTime 1, the drop is expected to finish at -4 within 1.1 seconds.
        cam.DieMove();
        Host.Run(1.1f);
        Assert.Equal(-4, cam.transform.position.y);
        cam.Init();
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
    }

    [Fact]
    public void BackgroundsScrollTheirOwnMaterialAndSwap()
    {
        BackgroundControl bg = Make<BackgroundControl>();
        MeshRenderer rend = bg.gameObject.AddComponent<MeshRenderer>();
        // The renderer starts on the first material of the list, kept here so the test can see
        // whether it is changed.
        Material shared = rend.sharedMaterial = new Material { name = "bg1" };
        bg.materials = new[] { shared, new Material { name = "bg2" } };
        bg.gameObject.SetActive(true);
        bg.Move(3);
        // The renderer's material shows the offset while the original stays at 0, so Move scrolls
        // a copy, not the shared asset.
        Assert.Equal(3, rend.sharedMaterial.mainTextureOffset.y);
        Assert.Equal(0, shared.mainTextureOffset.y);
        // After a further 20 the test expects an offset of 10, not 23.
        bg.Move(20);
        Assert.Equal(10, rend.sharedMaterial.mainTextureOffset.y);
        // Index 2 selects the second material, so the index counts from 1.
        bg.ChangeBackground(2);
        bg.Move(1);
        Assert.Equal("bg2", rend.sharedMaterial.name);
        Assert.Equal(1, rend.sharedMaterial.mainTextureOffset.y);
        // The list's own second material still reads 0, so the swap also scrolls a copy.
        Assert.Equal(0, bg.materials[1].mainTextureOffset.y);
        // There is no third material; the renderer is expected to keep the second one.
        bg.ChangeBackground(3);
        Assert.Equal("bg2", rend.sharedMaterial.name);
    }

    /// <summary>
    /// Stage index with a next index of 0 gives the plain sprite name, a nonzero next adds it after
    /// a dash, and index 3 finds no sprite at all.
    /// </summary>
    [Theory]
    [InlineData(1, 0, "bg1")]
    [InlineData(1, 2, "bg1-2")]
    [InlineData(3, 0, null)]
    public void BackgroundSpritesLoadFromResources(int idx, int next, string sprite)
    {
        BackgroundControl2 bg = Make<BackgroundControl2>();
        SpriteRenderer rend = bg.gameObject.AddComponent<SpriteRenderer>();
        bg.gameObject.SetActive(true);
        bg.ChageBackground(idx, next);
        Assert.Equal(sprite, rend.sprite ? rend.sprite.name : null);
    }

    [Fact]
    public void AnimatorStatesReachTheirObstacle()
    {
        Obstacle obstacle = Make<Obstacle>();
        // The animator sits on a child, so its behaviours must find the obstacle on the parent
        // object.
        Animator animator = Part<Animator>(obstacle);
        obstacle.gameObject.SetActive(true);
        // Entering Drop runs the enter behaviour, which sets the obstacle's state to Action;
        // leaving Drop runs the exit behaviour.
        animator.states["Drop"] = new StateMachineBehaviour[] { new EnterBehaviour { type = BehaviourType.Action }, new ExitBehaviour() };
        animator.Play("Drop");
        Assert.Equal(BehaviourType.Action, obstacle.state);
        // Switching away from Drop is expected to set the state back to Idle.
        animator.Play("Idle");
        Assert.Equal(BehaviourType.Idle, obstacle.state);
    }

    [Fact]
    public void ObstacleDataReadsItsAttributesAndSorts()
    {
        XmlDocument doc = new XmlDocument();
        // The first element sets every attribute; the second has only sort, so it shows the
        // defaults.
        doc.LoadXml("<set><o level='2' xPos='3' name='Spike' sort='5' extraInt='1,2' extraFloat='0.5'/><o sort='1'/></set>");
        List<ObstacleSetData> set = new List<ObstacleSetData>();
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            ObstacleSetData data = new ObstacleSetData();
            data.LoadSetData(new XML.Parser(node));
            set.Add(data);
        }
        ObstacleSetData spike = set[0], empty = set[1];
        // The comma list 1,2 becomes an int array and 0.5 a one-entry float array.
        Assert.Equal(new object[] { 2, 3, "Spike", new[] { 1, 2 }, new[] { 0.5f } }, new object[] { spike.level, spike.xPos, spike.name, spike.extraDataIntArray, spike.extraDataFloatArray });
        // Missing attributes give -1 for level and yPos, 0 for patternId and null for type and
        // sideType, while the two arrays are empty rather than null.
        Assert.Equal(new object[] { -1, -1, 0, null, null }, new object[] { empty.level, empty.yPos, empty.patternId, empty.type, empty.sideType });
        Assert.Empty(empty.extraDataIntArray);
        Assert.Empty(empty.extraDataFloatArray);
        // Sort values 5 and 1 put the second element first.
        set.Sort(SortByObstacle.Default);
        Assert.Same(empty, set[0]);
    }

    [Fact]
    public void TheItemLabelFadesItsMessageInAndOut()
    {
        IngameItemLabel item = Make<IngameItemLabel>();
        item.label = Part<UILabel>(item);
        item.alpha = Part<TweenAlpha>(item);
        item.alpha.from = 0;
        item.scale = Part<TweenScale>(item);
        // The scale tween starts from zero width so that its end value can be checked.
        item.scale.from = new Vector3(0, 0, 1);
        item.gameObject.SetActive(true);
        // The message is set as soon as the label wakes.
        Assert.Equal("Double Score", item.label.text);
        // Alpha is expected to reach 1 within 1.1 seconds and to fall back to 0 by 2.5 seconds,
        // with the scale back at zero width.
        Host.Run(1.1f);
        Assert.Equal(1, item.alpha.value);
        Host.Run(1.4f);
        Assert.Equal(0, item.alpha.value);
        Assert.Equal(0, item.scale.transform.localScale.x);
    }

    [Fact]
    public void TheTextBalloonSpeaksWhileThePlayerIsActive()
    {
        // The balloon checks the lobby's player, so the lobby must be loaded first.
        Lobby();
        TextBalloon balloon = Make<TextBalloon>();
        balloon.uiLocal = Part<UILocalize>(balloon);
        balloon.uiLocal.gameObject.AddComponent<UILabel>();
        balloon.uiLocal.key = "Char21";
        balloon.sprite1 = Part<UISprite>(balloon);
        balloon.alpha = Part<TweenAlpha>(balloon);
        GameManager.i.playerControl.gameObject.SetActive(false);
        balloon.gameObject.SetActive(true);
        // While the player is inactive the balloon is expected to keep its starting key for a full
        // 20 seconds.
        Host.Run(20);
        Assert.Equal("Char21", balloon.uiLocal.key);
        GameManager.i.playerControl.gameObject.SetActive(true);
        HashSet<string> lines = new HashSet<string>();
        // A hundred one-second steps should show more than one key, each being Char followed by a
        // number from 21 to 27.
        for (int i = 0; i < 100; i++)
        {
            Host.Run(1);
            lines.Add(balloon.uiLocal.key);
        }
        Assert.True(lines.Count > 1);
        Assert.All(lines, key => Assert.InRange(int.Parse(key.Substring(4)), 21, 27));
    }

    [Fact]
    public void StatTipsPickAMatchingIconAndLine()
    {
        StatTipChange tip = Make<StatTipChange>();
        tip.statsIcon = Part<UISprite>(tip);
        tip.tipLabel = Part<UILabel>(tip);
        tip.statsKey = tip.tipLabel.gameObject.AddComponent<UILocalize>();
        tip.gameObject.SetActive(true);
        // The icon's sprite name carries a number after its first five characters, which must be 1
        // to 10 and match the tip's localization key.
        string n = tip.statsIcon.spriteName.Substring(5);
        Assert.InRange(int.Parse(n), 1, 10);
        Assert.Equal("StatTip" + n, tip.statsKey.key);
        Assert.Equal(Localization.Get("StatTip" + n), tip.tipLabel.text);
        // A label equal to its key would mean no translation was found, so the two must differ.
        Assert.NotEqual(tip.statsKey.key, tip.tipLabel.text);
    }

    [Fact]
    public void TitleButtonsToggleSoundAndTutorialPanel()
    {
        // The sprite names are built from this object's name plus btn1 or btn2.
        TitleButtonSprite title = Make<TitleButtonSprite>("start");
        title.titleSprite = title.gameObject.AddComponent<UISprite>();
        title.SpriteChange1();
        Assert.Equal("startbtn1", title.titleSprite.spriteName);
        title.SpriteChange2();
        Assert.Equal("startbtn2", title.titleSprite.spriteName);

        ToggleSound toggle = Make<ToggleSound>();
        toggle.sound = Part<PlayUiSound>(toggle);
        AudioSource speaker = toggle.sound.gameObject.AddComponent<AudioSource>();
        toggle.gameObject.SetActive(true);
        // A click must reach the child PlayUiSound and start its audio source.
        toggle.SendMessage("OnClick");
        Assert.True(speaker.isPlaying);

        TutorialTweenPosition tutorial = Make<TutorialTweenPosition>();
        tutorial.panel = Part<UIPanel>(tutorial).gameObject;
        tutorial.tweenTo = -640;
        tutorial.gameObject.SetActive(true);
        // The panel slides to x -640 within two seconds while its clip offset moves the other way
        // to 640, keeping the clipped area on the content; the offset is checked to two decimals.
        tutorial.TweenTutorial();
        Host.Run(2);
        Assert.Equal(new Vector3(-640, 0, 0), tutorial.panel.transform.localPosition);
        Assert.Equal(640, tutorial.panel.GetComponent<UIPanel>().clipOffset.x, 2);
    }

    [Fact]
    public void FinishedParticlesReturnToThePoolAndUnscaledOnesMove()
    {
        ParticleAutoDestroy auto = Make<ParticleAutoDestroy>();
        auto.gameObject.AddComponent<ParticleSystem>();
        auto.gameObject.SetActive(true);
        // The particle object must still be active at 0.9 seconds and switched off by 1.1 seconds.
        Host.Run(0.9f);
        Assert.True(auto.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(auto.gameObject.activeSelf);

        UnscaledParticle unscaled = Make<UnscaledParticle>();
        ParticleSystem particle = unscaled.gameObject.AddComponent<ParticleSystem>();
        unscaled.gameObject.SetActive(true);
        // With time scale 0, engine time stands still, so the particle's time near 0.5 after half
        // a second shows it is advanced by real time.
        Time.timeScale = 0;
        Host.Run(0.5f);
        Assert.InRange(particle.time, 0.45f, 0.55f);
    }

    [Fact]
    public void TheWebViewOpensOneAtATimeAndCloses()
    {
        SWebViewMng mng = Make<SWebViewMng>();
        mng.gameObject.SetActive(true);
        // Margins are passed in left, top, right, bottom order and must arrive in the web view
        // unchanged.
        mng.OpenWebView("https://example.com/notice", 1, 2, 3, 4);
        WebViewObject first = WebView(mng);
        Assert.Equal("https://example.com/notice", first.url);
        Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { first.left, first.top, first.right, first.bottom });
        Assert.True(first.visibility);
        // Opening a second page hides the first web view and makes a new one.
        mng.OpenWebView("https://example.com/event", 0, 0, 0, 0);
        Assert.False(first.visibility);
        WebViewObject second = WebView(mng);
        Assert.Equal("https://example.com/event", second.url);
        SWebViewMng.I.CloseWebView();
        Assert.False(second.visibility);
    }

    /// <summary>
    /// Reads the manager's private web view through reflection; renaming pWebViewObject would make
    /// GetField return null and the cast fail.
    /// </summary>
    private static WebViewObject WebView(SWebViewMng mng)
    {
        return (WebViewObject)typeof(SWebViewMng).GetField("pWebViewObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mng);
    }
}

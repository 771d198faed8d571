/*
 * Builds the Loading and Game2 scenes in code and sets by hand the references and values each
 * component reads. Register files both build methods with Host under their scene names. Each build
 * first replaces root, and the Make, Add, Button and Tween helpers parent new objects under that
 * root by default, so root must be set before they run. Game2 then lays out the managers, the
 * popups, the gem shop, the stage panel with its map, and the heart-buy panel.
 */
using UnityEngine;

/// <summary>
/// The engine's part: builds the game's two scenes as their scene files would, with the
/// references and values set that the inspector would hold.
/// </summary>
public static class Scenes {
    // The root of the scene built last.
    public static GameObject root;

    public static void Register()
    {
        Host.AddScene("Loading", Loading);
        Host.AddScene("Game2", Game2);
    }

    /// <summary>
    /// Every object goes under parent, or under the current root when none is given; active: false
    /// leaves it hidden even after the root is switched on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent((parent ?? root).transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Buttons get a BoxCollider because UIButton.isEnabled reads and sets the collider, so
    /// disabling such a button later turns off its collider rather than the component.
    /// </summary>
    static UIButton Button(string name, GameObject parent = null)
    {
        UIButton btn = Add<UIButton>(name, parent);
        btn.gameObject.AddComponent<BoxCollider>();
        return btn;
    }

    /// <summary>
    /// Tweens start disabled because a UITweener advances on every frame it is enabled; PlayForward
    /// or PlayReverse switches it on.
    /// </summary>
    static T Tween<T>(GameObject go) where T : UITweener, new()
    {
        T tween = go.AddComponent<T>();
        tween.enabled = false;
        return tween;
    }

    // Objects are made under an inactive root, which is activated last, as a scene loads.
    static void Loading()
    {
        root = new GameObject("Loading");
        root.SetActive(false);
        LoadingManager loading = Add<LoadingManager>("LoadingManager");
        loading._LoadingBar = Add<UISlider>("LoadingBar");
        loading.tweenAlpha = Tween<TweenAlpha>(Make("Splash"));
        // With to left at its default of 1, the splash fades in from 0 to 1 when the tween plays
        // forward.
        loading.tweenAlpha.from = 0;
        root.SetActive(true);
    }

    static void Game2()
    {
        root = new GameObject("Game2");
        root.SetActive(false);
        GameManager gm = Add<GameManager>("GameManager");
        gm.gameObject.AddComponent<DataControl>();
        gm.gameObject.AddComponent<LanguageManager>();
        // A missing heart refills every 600 seconds: starting from 2 hearts, the third comes after
        // 10 minutes and the fifth after 30.
        gm.heartTime = 600;
        gm.missionRewardGem = 5;
        gm.bgm = Add<BgmManager>("Bgm");
        gm.bgm.gameObject.AddComponent<AudioSource>();
        gm.bgm.bgm = new AudioClip[10];
        for (int n = 0; n < 10; n++)
        {
            gm.bgm.bgm[n] = new AudioClip { name = "bgm" + n };
        }
        gm.uiSound = Add<PlayUiSound>("UiSound");
        gm.uiSound.gameObject.AddComponent<AudioSource>();
        gm.uiSound.clickClip = new AudioClip { name = "click" };
        gm.uiSound.starClip = new AudioClip { name = "star" };
        gm.playerControl = Add<BasePlayer>("Player");

        StageManager sm = gm.stageManager = Add<StageManager>("StageManager");
        sm.heart = 5;
        // CalcStarScore scales these by the stage index plus 1. On stage index 2 the marks are
        // 3000 and 6000, so a score of 2500 earns 1 star, 4000 earns 2 and 6000 earns 3.
        sm.starScore = new int[] { 1000, 2000 };
        // GetSectionRewards adds the first stageRewardCount entries, so 3 claimed sections give 10
        // + 20 + 30 = 60 gems.
        sm.sectionReward = new int[] { 10, 20, 30, 40, 50 };
        sm.stageUnlockNeedStar = new int[] { 45, 90 };

        PopupManager popup = gm.popupManager = Add<PopupManager>("PopupManager");
        popup.loadingPopup = Make("LoadingPopup", null, false);
        popup.cancelLabel = Add<UILabel>("CancelPopup", null, false);
        popup.cancelLocal = popup.cancelLabel.gameObject.AddComponent<UILocalize>();
        popup.cancelPopup = popup.cancelLabel.gameObject;
        popup.gemBuyPanel = Make("GemBuyPanel", null, false);

        gm.iapManager = Add<IapManager>("IapManager");
        string[] items = { IapManager.IAP_AOS1, IapManager.IAP_AOS2, IapManager.IAP_AOS3, IapManager.IAP_AOS4, IapManager.IAP_AOS5 };
        gm.iapManager.buyGem = new BuyGem[items.Length];
        for (int n = 0; n < items.Length; n++)
        {
            BuyGem buy = gm.iapManager.buyGem[n] = Add<BuyGem>("BuyGem" + (n + 1), popup.gemBuyPanel);
            // long.Parse needs each store id to contain only digits; the five buttons sit in this
            // order under the hidden gem-buy panel.
            buy.item = long.Parse(items[n]);
            buy.priceLabel = buy.gameObject.AddComponent<UILabel>();
        }

        StageBtn_Toggle sb = gm.stageBtn = Add<StageBtn_Toggle>("StagePanel");
        sb.toggle = Add<UIToggle>("StageToggle");
        // EventDelegate looks up ToggleBtnAction by name when the toggle changes, so renaming that
        // method breaks the link, and the change then only logs an error.
        sb.toggle.onChange.Add(new EventDelegate(sb, "ToggleBtnAction"));
        sb.position = Tween<TweenPosition>(sb.gameObject);
        sb.stagePanelAlpha = Make("StagePanelAlpha", null, false);
        UIButton close = Button("CloseBtn");
        close.onClick.Add(new EventDelegate(sb, "CloseBtnAction"));
        sb.closeBtn = close.gameObject;
        sb.closeBtn.SetActive(false);
        sb.giftBtn = Button("GiftBtn");
        sb.heartAdBtn = Button("HeartAdBtn");
        sb.playBtn = Button("PlayBtn");
        sb.getItem_Key_Btn = Button("KeyBtn");
        UIButton buyHeart = Button("BuyBtn");
        buyHeart.onClick.Add(new EventDelegate(sb, "InitBuyHeart"));
        // Only the collider is kept, so switching it on or off is what turns the heart-buy
        // button's isEnabled on or off.
        sb.buyBtn = buyHeart.GetComponent<BoxCollider>();
        sb.heartLabel = Add<UILabel>("HeartLabel");
        sb.timeLabel = Add<UILabel>("TimeLabel");
        sb.heartBuyGemLabel = Add<UILabel>("HeartBuyGemLabel");
        sb.randomItem = Make("RandomItem");
        sb.randomBuyItem = Add<UISprite>("RandomBuyItem", null, false);
        sb.getBtn = Make("GetBtn");
        sb.okBtn = Make("OkBtn", null, false);
        sb.itemCount = new UILabel[3];
        sb.itemCollider = new BoxCollider[3];
        for (int n = 0; n < 3; n++)
        {
            sb.itemCount[n] = Add<UILabel>("Item" + (n + 1));
            sb.itemCollider[n] = sb.itemCount[n].gameObject.AddComponent<BoxCollider>();
        }

        // The map: 50 stage buttons, a section reward box for each 10 stages and two bonus-map locks.
        UIPanel map = Add<UIPanel>("Map", sb.gameObject);
        for (int n = 0; n < 50; n++)
        {
            StageToggleBtn stage = Add<StageToggleBtn>("Stage" + (n + 1), map.gameObject);
            stage.gameObject.AddComponent<UISprite>();
            stage.gameObject.AddComponent<BoxCollider>();
            // All 50 toggles share group 1, so turning one on turns the others off, and tapping
            // the one already on leaves it on.
            stage.gameObject.AddComponent<UIToggle>().group = 1;
            stage.stageNumber = n;
            stage.transform.localPosition = new Vector3(0, n * 150, 0);
            stage.stars = new GameObject[] { Make("Star1", stage.gameObject, false), Make("Star2", stage.gameObject, false), Make("Star3", stage.gameObject, false) };
        }
        for (int n = 0; n < 5; n++)
        {
            SectionReward box = Add<SectionReward>("SectionBox" + (n + 1), map.gameObject);
            // A tap runs ActiveReward through this UIButton; the BoxCollider added next decides,
            // through isEnabled, whether the tap goes through.
            box.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(box, "ActiveReward"));
            box.gameObject.AddComponent<BoxCollider>();
            box.section = n + 1;
            box.mapPanel = map;
            box.label = Add<UILabel>("SectionReward", box.gameObject, false);
            box.local = box.label.gameObject.AddComponent<UILocalize>();
            box.alpha = Tween<TweenAlpha>(box.label.gameObject);
            box.sectionReward = box.label.gameObject;
        }
        for (int n = 0; n < 2; n++)
        {
            StageLockBtn lockBtn = Add<StageLockBtn>("BonusMapLock" + (n + 1), map.gameObject);
            lockBtn.gameObject.AddComponent<UIButton>();
            lockBtn.gameObject.AddComponent<UISprite>();
            lockBtn.gameObject.AddComponent<BoxCollider>();
        }
        sm.moveCenter = Add<StageMoveCenter>("MoveCenter");
        sm.moveCenter.panel = map.gameObject;

        StagePanelOnOff heartBuy = Add<StagePanelOnOff>("HeartBuyPanel");
        heartBuy.panel = Make("HeartBuy", null, false);
        heartBuy.alphaPanel = Make("HeartBuyAlpha", null, false);
        heartBuy.alpha = Tween<TweenAlpha>(heartBuy.alphaPanel);
        heartBuy.position = Tween<TweenPosition>(heartBuy.panel);
        heartBuy.closeBtn = Button("HeartBuyClose");
        // Disabling the component makes isEnabled false even though the collider stays on, so taps
        // on this close button do nothing until the component is enabled again.
        heartBuy.closeBtn.enabled = false;
        heartBuy.closeBtn.onClick.Add(new EventDelegate(heartBuy, "InactivePanel"));
        sm.heartBuyPanel = heartBuy.gameObject;
        // GameManager.Start uses popupManager and iapManager, and StageManager.Start reads through
        // DataControl.i, so every reference above must be set before this line switches the scene
        // on.
        root.SetActive(true);
    }
}

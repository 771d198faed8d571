/*
 * Exercises the game's start-up and gem store through the GameTest helpers, where Host.Frame and
 * Host.Run advance simulated time before each assertion. The tests cover the loading scene's
 * timing, how the UI language is chosen, and in-app purchases. Each purchase test first sets the
 * plugin's paid and online flags and adds items, then reaches the lobby through Lobby, and only
 * then inspects gems and popups.
 */
using System.Globalization;
using Toast.IAP;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest {
    /// <summary>
    /// Every purchase test changes the IAP manager's native plugin through this property.
    /// </summary>
    private static IAPNativePlugin store { get { return IAPManager.Instance.NativePlugin; } }

    [Fact]
    public void LoadingWaitsTwoSecondsThenLoadsTheLobby()
    {
        SceneManager.LoadSceneAsync("Loading");
        Host.Frame();
        LoadingManager loading = Find<LoadingManager>();
        Host.Run(0.1f);
        Assert.True(loading.tweenAlpha.enabled);
        // By about 1.9 seconds the fade is complete, but GameManager.i is still null, so the lobby
        // has not loaded yet.
        Host.Run(1.8f);
        Assert.Equal(1, loading.tweenAlpha.value);
        Assert.Null(GameManager.i);
        // At about 2.1 seconds the bar is full and the lobby's stage buttons exist.
        Host.Run(0.2f);
        Assert.Equal(1, loading._LoadingBar.value);
        Assert.NotNull(GameManager.i.stageBtn.stages);
    }

    [Theory]
    [InlineData("ko-KR", null, "Korean")]
    [InlineData("de-DE", null, "English")]
    [InlineData("ko-KR", "Japanese", "Japanese")]
    public void LanguageFollowsTheSystemUnlessSaved(string culture, string saved, string expected)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        // A saved Language preference overrides the culture, while a culture with no match, such
        // as de-DE, falls back to English.
        if (saved != null) PlayerPrefs.SetString("Language", saved);
        Make<LanguageManager>().gameObject.SetActive(true);
        Assert.Equal(expected, Localization.language);
    }

    [Fact]
    public void StartConsumesPendingPurchases()
    {
        store.paid = true;
        store.AddItem(1000720, "5000", "KRW");
        // The purchase is requested before Lobby, so it is still pending when the start runs.
        InAppPurchase.AsyncRequestPurchase(1000720, (result, data) => { });
        Lobby("key=2");
        Assert.Equal(50, Gem);
        Assert.Equal(2, GameManager.i.gKey);
        Assert.False(GameManager.i.popupManager.loadingPopup.activeSelf);
        // A consumed purchase is not granted again.
        Lobby();
        Assert.Equal(50, Gem);
    }

    [Fact]
    public void AFailingStoreStillFinishesTheStart()
    {
        store.online = false;
        Lobby("key=3");
        Assert.Equal(3, GameManager.i.gKey);
        Assert.False(GameManager.i.popupManager.loadingPopup.activeSelf);
    }

    [Fact]
    public void GemButtonsShowTheStorePrices()
    {
        store.AddItem(1000719, "1200", "KRW");
        Lobby();
        Assert.Equal("1200 KRW", GameManager.i.iapManager.buyGem[0].priceLabel.text);
        // Only item 1000719 was added, so the second button gets no price.
        Assert.Null(GameManager.i.iapManager.buyGem[1].priceLabel.text);
    }

    // Taps the first gem button with the gem buy panel open.
    private PopupManager BuyFirstGem(long item)
    {
        Lobby();
        GameManager.i.iapManager.buyGem[0].item = item;
        PopupManager popup = GameManager.i.popupManager;
        popup.gemBuyPanel.SetActive(true);
        // SendMessage calls OnClick the same way a tap would.
        GameManager.i.iapManager.buyGem[0].SendMessage("OnClick");
        return popup;
    }

    // Unpaid, the store refuses; an item the game doesn't know is paid and consumed, but grants nothing.
    [Theory]
    [InlineData(false, 1000719)]
    [InlineData(true, 999)]
    public void NoGemsWithoutPaymentOrForAnUnknownItem(bool paid, long item)
    {
        store.paid = paid;
        store.AddItem(item, "1200", "KRW");
        PopupManager popup = BuyFirstGem(item);
        // Running the host lets the asynchronous store callbacks finish before the assertions.
        Host.Run(0.1f);
        Assert.False(popup.loadingPopup.activeSelf);
        Assert.Equal(0, Gem);
        Assert.True(popup.gemBuyPanel.activeSelf);
    }

    [Fact]
    public void APaidPurchaseIsConsumedAndGranted()
    {
        store.paid = true;
        store.AddItem(1000723, "40000", "KRW");
        PopupManager popup = BuyFirstGem(1000723);
        // The loading popup is already visible before any time has passed.
        Assert.True(popup.loadingPopup.activeSelf);
        Host.Run(0.1f);
        Assert.False(popup.loadingPopup.activeSelf);
        Assert.Equal(400, Gem);
        Assert.False(popup.gemBuyPanel.activeSelf);
    }

    [Fact]
    public void AnUnreachableIapServerShowsTheNetworkError()
    {
        store.paid = true;
        store.AddItem(1000719, "1200", "KRW");
        // Removing this host makes the request to the IAP server fail.
        WWW.hosts.Remove("api-iap.cloud.toast.com");
        PopupManager popup = BuyFirstGem(1000719);
        Host.Run(0.1f);
        Assert.Equal(0, Gem);
        Assert.True(popup.cancelPopup.activeSelf);
        Assert.Equal("Could not reach the server. Please try again.", popup.cancelLabel.text);
        Assert.False(popup.gemBuyPanel.activeSelf);
    }

    [Fact]
    public void InAppPurchaseCallsReachThePlugin()
    {
        Assert.True(InAppPurchase.Init().IsSuccessful);
        Assert.Equal("user1", InAppPurchase.RegisterUserId("user1").ResultString);
        // An empty user id is rejected with result code 105.
        Assert.Equal(105, InAppPurchase.RegisterUserId("").ResultCode);
        InAppPurchase.SetDebugMode(true);
        Assert.True(store.debugMode);
    }
}

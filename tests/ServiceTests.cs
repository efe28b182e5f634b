/*
 * Tests the app-list promotion, the ConnectApi file and HTTP helpers, the AdMob banner,
 * interstitial and rewarded ads, Unity Ads and the platform-dependent layout of WebglScaller. Each
 * test prepares files or player prefs where it needs them, boots the game through the inherited
 * Start, and advances it with Run scripts such as "wait" and "call". It then checks component
 * state or the text accumulated in Log. Tests that use Catalog write it before calling Start.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServiceTests : Game
{
    // A catalog of this app and one other, whose icon is at iconUrl or, with cached, only in the Data cache.
    void Catalog(bool cached)
    {
        Directory.CreateDirectory(data + "/catalog");
        Directory.CreateDirectory(data + "/Data");
        // With cached, the file lands only in Data under the other app's id, and nothing is
        // written at the iconUrl path, so the icon can only come from that cache.
        File.WriteAllBytes(data + (cached ? "/Data/com.other.png" : "/catalog/icon.png"), new byte[] { 137, 80, 78, 71 });
        var icon = "\"iconUrl\":\"file://" + data + "/catalog/icon.png\"";
        // Both entries share one iconUrl; the first carries this app's own id, and the tests
        // expect only "Other" ever to be named.
        File.WriteAllText(data + "/catalog/showlist-v1.json", "[{\"androidID\":\"com.example.arenagame\",\"name\":\"Self\",\"androidStoreUrl\":\"store://self\"," + icon + "},"
            + "{\"androidID\":\"com.other\",\"name\":\"Other\",\"androidStoreUrl\":\"store://other\"," + icon + "}]");
    }

    [Fact]
    public void AppListShowsOtherAppsAndCachesIcons()
    {
        Catalog(false);
        Start();
        // Nothing is shown after one second; 6.1 seconds later the other app is named, its icon
        // enabled and copied into Data under its id.
        Run("wait 1");
        Assert.Equal("", AppListUI.Instance.appNameText.text);
        Run("wait 6.1");
        Assert.Equal("Other", AppListUI.Instance.appNameText.text);
        Assert.True(AppListUI.Instance.iconImage.enabled);
        Assert.True(File.Exists(data + "/Data/com.other.png"));
        // A click logs a hit with the platform and app name and opens that entry's store URL.
        Run("call AppListUI onClick");
        Assert.Contains("ScreenHit android Other", Log);
        Assert.Contains("OpenURL store://other", Log);

        // With the panel inactive and its text cleared, fifteen more seconds must not fill the
        // name again.
        AppListUI.Instance.gameObject.SetActive(false);
        AppListUI.Instance.appNameText.text = "";
        Run("wait 15");
        Assert.Equal("", AppListUI.Instance.appNameText.text);
    }

    [Fact]
    public void AppListIconFromCache()
    {
        // The icon exists only in the Data cache, yet the name still appears by 7.1 seconds.
        Catalog(true);
        Start();
        Run("wait 7.1");
        Assert.Equal("Other", AppListUI.Instance.appNameText.text);
    }

    [Fact]
    public void AppListWithoutCatalogShowsNothing()
    {
        // No catalog is written, so the icon stays disabled and the name empty.
        Start();
        Run("wait 8");
        Assert.False(AppListUI.Instance.iconImage.enabled);
        Assert.Equal("", AppListUI.Instance.appNameText.text);
    }

    [Fact]
    public void ConnectApiPersistsAndCaches()
    {
        Start();
        var api = ConnectApi.Instance;
        // Clicking the menu must keep the same ConnectApi instance and leave exactly one object
        // carrying it.
        GameMenu.Instance.OnClick();
        Run("wait 0.1");
        Assert.Same(api, ConnectApi.Instance);
        Assert.Single(Engine.objects.FindAll(o => o.GetComponent<ConnectApi>() != null));

        api.writeFile("a.png", new byte[] { 1, 2 });
        Assert.True(api.existsFile("a.png"));
        Assert.Equal(new byte[] { 1, 2 }, api.readFile("a.png"));
        WWW read = null;
        // The callback form finds "a" without an extension and returns the bytes written as
        // "a.png"; for a missing name the callback receives null.
        api.readFile("a", www => read = www);
        Run("wait 0.02");
        Assert.Equal(new byte[] { 1, 2 }, read.bytes);
        api.readFile("missing", www => read = www);
        Run("wait 0.02");
        Assert.Null(read);
        // The expected result capitalises only the first letter, and an empty string stays empty.
        Assert.Equal("Hello world", api.ToTitleCase("hello world"));
        Assert.Equal("", api.ToTitleCase(""));
    }

    [Fact]
    public async Task ConnectApiGetAndPost()
    {
        var listener = new HttpListener();
        // Deriving the port from the process id keeps it within 20000–39999, e.g. id 12345 gives
        // 32345.
        var port = 20000 + Environment.ProcessId % 20000;
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var server = Task.Run(() =>
        {
            // The server answers exactly two requests, each with its HTTP method as the body, so a
            // null form must send GET and a WWWForm must send POST.
            for (int i = 0; i < 2; i++)
            {
                var context = listener.GetContext();
                var body = System.Text.Encoding.UTF8.GetBytes(context.Request.HttpMethod);
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        });
        Start();
        string got = "";
        ConnectApi.Instance.reqStartCoroutine($"http://127.0.0.1:{port}/", null, www => got += www.text);
        ConnectApi.Instance.reqStartCoroutine($"http://127.0.0.1:{port}/", new WWWForm(), www => got += www.text);
        Run("wait 0.1");
        // The wait is bounded at five seconds; past that, WaitAsync throws a TimeoutException.
        await server.WaitAsync(TimeSpan.FromSeconds(5));
        listener.Stop();
        Assert.Equal("GETPOST", got);
    }

    [Fact]
    public void BannerShowsRefreshesAndHides()
    {
        Start();
        var banner = AdMobBannerMe.Instance;
        // Start already logs one refresh; eight ShowBanner calls after 0.1 seconds must add
        // exactly two more, counted by splitting the new log text on "Refresh".
        Assert.Contains("AdMob banner Refresh", Log);
        Run("wait 0.1");
        var before = Log.Length;
        for (int i = 0; i < 8; i++) banner.ShowBanner();
        Assert.Equal(2, Log.Substring(before).Split("Refresh").Length - 1);
        banner.HideBanner();
        banner.ShowBanner();
        Assert.EndsWith("AdMob banner Hide\nAdMob banner Show\n", Log);
    }

    [Fact]
    public void BannerStillLoadingIsKeptFromShowing()
    {
        // The prefs value is set before booting on Android; a show followed by a hide while
        // loading must leave the banner loaded but off screen.
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetString("remove_ads_yumyio", "remove_ads_yumyio"));
        AdMobBannerMe.Instance.ShowBanner();
        AdMobBannerMe.Instance.HideBanner();
        Run("wait 0.1");
        Assert.True(Banner.IsLoaded);
        Assert.False(Banner.IsOnScreen);
    }

    [Fact]
    public void InterstitialShowsAfterWaitAndReloads()
    {
        Start();
        var ad = AdMobBannerInterstitialMe.Instance;
        Assert.True(ad.isReady());
        // With argument 1 the interstitial is not shown at 0.5 seconds, but by 1.1 it is shown and
        // followed at once by a new load.
        Run("call AdMobBannerInterstitialMe ShowBannerInsterstitial 1", "wait 0.5");
        Assert.DoesNotContain("ShowInterstitialAd", Log);
        Run("wait 0.6");
        Assert.Contains("ShowInterstitialAd\nAdMob LoadInterstitialAd", Log);
        Assert.True(ad.isReady());
    }

    [Fact]
    public void RewardedVideoLogsRewardAndReloads()
    {
        Start();
        // Argument 1 yields a one-coin reward, and closing the video is followed directly by a
        // reload.
        Run("call AdMobRewardedVideoMe ShowRewardedVideo 1", "wait 1.1");
        Assert.Contains("OnRewardedVideo   coins  1", Log);
        Assert.Contains("OnRewardedVideoClosed\nAdMob LoadRewardedVideo", Log);
        Assert.True(AdMobRewardedVideoMe.Instance.isRewardedVideoReady());
    }

    [Fact]
    public void UnityAdsReadyWhenSupported()
    {
        Start();
        Assert.True(Unity3dAds.Instance.isReady());
        Run("call Unity3dAds ShowRewardedVideoAds");
        Assert.Contains("Advertisement.Show video", Log);
        // Once isSupported is false, isReady for a named placement returns false.
        Advertisement.isSupported = false;
        Assert.False(Unity3dAds.Instance.isReady("rewardedVideo"));
    }

    [Fact]
    public void DesktopLayoutAndStoreLinks()
    {
        // On WindowsEditor the popup is 588 by 271, the canvas scale is 0.5 and the web menu is
        // shown, while the shop and settings objects convert to false, as Unity does for null or
        // destroyed objects.
        Start(RuntimePlatform.WindowsEditor);
        var scaller = Get<WebglScaller>();
        Assert.Equal(588f, scaller.popupRectTransform.sizeDelta.x);
        Assert.Equal(271f, scaller.popupRectTransform.sizeDelta.y);
        Assert.Equal(0.5f, scaller.canvasScaler.scaleFactor);
        Assert.True(Shown(scaller.webGLMenu));
        Assert.False(scaller.shopMenu || scaller.shopButton || scaller.settingsButton);
        Run("call WebglScaller OnClickAndroid");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.arenagame", Log);

        // A second Start boots as WebGL, where the iOS link goes through an external windowOpen
        // call instead of OpenURL.
        Start(RuntimePlatform.WebGLPlayer);
        Run("call WebglScaller OnClickIOS");
        Assert.Contains("ExternalCall windowOpen https://itunes.apple.com/", Log);
    }

    [Fact]
    public void MobileLayoutDropsWebMenu()
    {
        // On iPhone the web menu is absent, shop and settings remain, and the scale stays 1.
        Start(RuntimePlatform.IPhonePlayer);
        var scaller = Get<WebglScaller>();
        Assert.False(scaller.webGLMenu);
        Assert.True(scaller.shopMenu && scaller.settingsButton);
        Assert.Equal(1f, scaller.canvasScaler.scaleFactor);
    }
}

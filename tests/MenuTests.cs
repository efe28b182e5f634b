/*
 * Tests of the game's menus, driven by Run lines such as "call MainMenu OnClickPlay", "set
 * GameMenu gameType 2", "wait" with seconds and "key Escape". Most cases seed PlayerPrefs before
 * Start, then check texts, sliders, which screens are shown, saved prefs and lines printed to the
 * console. The level targets seen here are 100, 200 and 300 for levels 1 to 3.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void MainMenuShowsNewGuestAndLevel()
    {
        Start();
        var nick = PlayerPrefs.GetString("nick");
        Assert.Matches(new Regex("^guest[1-9][0-9]{3}$"), nick);
        // The regex alone allows 1000 to 9999; the range check caps the number at 9998.
        Assert.InRange(int.Parse(nick.Substring(5)), 1000, 9998);
        Assert.Equal(nick, MainMenu.Instance.nickInputField.text);
        // A fresh save starts at 0 points toward a first target of 100.
        Assert.Equal("0/100", MainMenu.Instance.pointLevelText.text);
        Assert.Contains("Analytics StartSession", Log);

        // The second Start reloads prefs from disk, so these values replace the first run's: 150
        // of 300 gives 0.5 on the slider and "%50.0", and the next level shows as 3 + 1.
        Start(RuntimePlatform.Android, () =>
        {
            PlayerPrefs.SetInt("levelCurrent", 3);
            PlayerPrefs.SetFloat("levelNextScore", 300);
            PlayerPrefs.SetFloat("levelCurrentSumScore", 150);
        });
        var menu = MainMenu.Instance;
        Assert.Equal(new[] { "3", "4", "150/300", "%50.0" }, new[] { menu.currentLevelText.text, menu.nextLevelText.text, menu.pointLevelText.text, menu.percentLevelText.text });
        Assert.Equal(0.5f, menu.levelSlider.value);
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor)]
    [InlineData(RuntimePlatform.WebGLPlayer)]
    public void AnalyticsSessionSkippedInEditorAndWebGL(RuntimePlatform platform)
    {
        Start(platform);
        // Both platforms start without the StartSession line that Android prints.
        Assert.DoesNotContain("StartSession", Log);
    }

    [Fact]
    public void NickIsKeptAfterRestart()
    {
        Start();
        Run("set MainMenu nickInputField.text bob", "call MainMenu OnChangeNick");
        // Start rereads prefs from the data folder, so "bob" comes back only if OnChangeNick wrote
        // it to disk.
        Start();
        Assert.Equal("bob", MainMenu.Instance.nickInputField.text);
    }

    [Fact]
    public void PlayLoadsIntoTheRound()
    {
        Start(RuntimePlatform.WindowsEditor);
        // In the editor, 0.45 seconds after the click the wait screen has replaced the main menu,
        // and one more second brings in the round with a full slider.
        Run("call MainMenu OnClickPlay", "wait 0.45");
        Assert.False(Shown(MainMenu.Instance));
        Assert.True(Shown(WaitMenu.Instance));
        Run("wait 1");
        Assert.True(Shown(GameMenu.Instance));
        Assert.False(Shown(WaitMenu.Instance));
        Assert.True(GameMenu.Instance.isStartGame);
        Assert.Equal(1f, WaitMenu.Instance.slider.value);
    }

    [Fact]
    public void LoadingOutsideTheEditorTakesSeconds()
    {
        Start();
        // Outside the editor, loading takes longer: the round has not begun 3 seconds after the
        // click but has by 7.
        Run("call MainMenu OnClickPlay", "wait 3");
        Assert.False(GameMenu.Instance.isStartGame);
        Run("wait 4");
        Assert.True(GameMenu.Instance.isStartGame);
    }

    [Fact]
    public void RoundEndsOnTimeAndEscapeReloads()
    {
        Start(RuntimePlatform.WindowsEditor);
        Play();
        // Play has already waited 1 second; the round is still running 118 seconds later and is
        // over within 2 more.
        Run("wait 118");
        Assert.False(GameMenu.Instance.isGameDone);
        Run("wait 2");
        Assert.True(GameMenu.Instance.isGameDone);
        Assert.False(GameMenu.Instance.isStartGame);
        Assert.True(Shown(BoardMenu.Instance.gameDoneParent));
        // Ending the round raises gameDoneCount from 0 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("gameDoneCount"));
        // Escape on the finished round reloads to the main menu, which then shows 40 of level 1's
        // 100 points.
        Run("call BoardMenu OnClickRewardVideo", "key Escape", "wait 0.1");
        Assert.True(Shown(MainMenu.Instance));
        Assert.False(GameMenu.Instance.isGameDone);
        Assert.Equal("40/100", MainMenu.Instance.pointLevelText.text);
    }

    [Fact]
    public void ScoreboardHidesRoundBoardsAndBringsThemBack()
    {
        Start(RuntimePlatform.WindowsEditor);
        // With gameType 2 the team panel stays hidden; gameType 3 in ScoreboardRules shows it.
        Run("set GameMenu gameType 2");
        Play();
        Run("call BoardMenu OpenMenu", "wait 0.5");
        var game = GameMenu.Instance;
        var board = BoardMenu.Instance;
        // While the scoreboard is open, the round's indicator canvas and percent board are hidden,
        // and with adverts supported the reward button offers 40 points.
        Assert.False(Shown(game.indicatorCanvas) || Shown(game.percentBoardRectTransform));
        Assert.True(Shown(board.percentPanel));
        Assert.False(Shown(board.teamRectTransform));
        Assert.Equal("+40", board.rewardScoreText.text);
        Assert.True(board.rewardScoreButton.interactable);
        // Closing brings the round boards back only after a delay: they are still hidden at 0.1
        // seconds and shown by 0.4.
        Run("call BoardMenu CloseMenu", "wait 0.1");
        Assert.False(Shown(game.percentBoardRectTransform));
        Run("wait 0.3");
        Assert.True(Shown(game.indicatorCanvas) && Shown(game.percentBoardRectTransform));
        Assert.False(Shown(board) || Shown(game.scoreBoardRectTransform));
    }

    [Fact]
    public void ScoreboardRules()
    {
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetFloat("levelCurrentSumScore", 50));
        // This is set after Start, so the board opened below sees adverts as unsupported and
        // disables the reward button.
        UnityEngine.Advertisements.Advertisement.isSupported = false;
        Run("set GameMenu gameType 3", "call BoardMenu OpenMenu", "wait 0.5");
        var board = BoardMenu.Instance;
        Assert.True(Shown(board.teamRectTransform));
        Assert.False(board.rewardScoreButton.interactable);
        // The slider moves toward 50 of 100: part way at 0.5 seconds and at 0.5 by 1.5 seconds.
        Assert.InRange(board.levelSlider.value, 0.1f, 0.45f);
        Run("wait 1");
        Assert.Equal(0.5f, board.levelSlider.value, 3);
        // startCheckRewardVideoScore puts the slider straight back to the saved 0.5 and drops the
        // value set by hand.
        board.levelSlider.value = 0.9f;
        board.startCheckRewardVideoScore();
        Assert.Equal(0.5f, board.levelSlider.value, 3);
        Run("call BoardMenu CloseMenu", "wait 1");
        Assert.True(Shown(board));
    }

    [Fact]
    public void RewardVideoAddsBonusAndHalvesIt()
    {
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetFloat("levelCurrentSumScore", 90));
        Run("call BoardMenu OpenMenu", "call BoardMenu OnClickRewardVideo");
        var board = BoardMenu.Instance;
        // The 90 saved points plus a 40-point reward make 130. Level 1's 100 is used up, leaving
        // 30 of level 2's 200, and the next reward is halved to 20.
        Assert.Equal(new[] { "2", "3", "30/200", "+20" }, new[] { board.currentLevelText.text, board.nextLevelText.text, board.pointLevelText.text, board.rewardScoreText.text });
        Run("call BoardMenu OnClickRewardVideo");
        // The second video adds 20, giving 50/200, and halves the bonus again to 10.
        Assert.Equal("50/200", board.pointLevelText.text);
        Assert.Equal(10f, GameMenu.Instance.rewardVideoScore);
    }

    [Fact]
    public void LevelCarriesOverSeveralLevels()
    {
        // 350 crosses two levels: 350 - 100 = 250 at level 2, then 250 - 200 = 50 at level 3,
        // whose target is 300.
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetFloat("levelCurrentSumScore", 350));
        Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(50f, PlayerPrefs.GetFloat("levelCurrentSumScore"));
        Assert.Equal(300f, PlayerPrefs.GetFloat("levelNextScore"));
    }

    [Fact]
    public void SettingsFadeAndLinks()
    {
        Start();
        Run("call SettingsMenu OpenMenu", "wait 0.4");
        Assert.Equal(1f, SettingsMenu.Instance.canvasGroup.alpha);
        Assert.Contains("ScreenHit settings", Log);
        Run("call SettingsMenu OnClickTryOtherGames", "call SettingsMenu OnClickTerms", "call SettingsMenu CloseMenu", "wait 0.4");
        Assert.False(Shown(SettingsMenu.Instance));
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=example.studio", Log);
        Assert.Contains("OpenURL https://studio.example/terms_and_conditions.html", Log);

        Start(RuntimePlatform.WebGLPlayer);
        Run("call SettingsMenu OnClickRate", "call SettingsMenu OnClickPrivacy");
        // WriteLine ends the line right after the space, so this matches only an ExternalCall
        // whose joined arguments are empty, which is the rate link on WebGL.
        Assert.Contains("ExternalCall windowOpen \n", Log);
        Assert.Contains("ExternalCall windowOpen https://studio.example/privacy_policy.html", Log);

        Start(RuntimePlatform.WindowsPlayer);
        var before = Log.Length;
        // On a Windows player these two buttons print nothing, so the log length stays the same.
        Run("call SettingsMenu OnClickRate", "call SettingsMenu OnClickTryOtherGames");
        Assert.Equal(before, Log.Length);
    }

    [Fact]
    public void ShopPricesAndUnpaidPurchase()
    {
        Start();
        Run("call ShopMenu OpenMenu", "wait 0.4");
        Assert.Contains("ScreenHit shop", Log);
        Assert.Equal("$1.99", ShopMenu.Instance.priceTextArray[0].text);
        Assert.True(Banner.IsOnScreen);
        ShopMenu.Instance.removeadsButton.onClick.Invoke();
        ShopMenu.Instance.restorePurchaseButton.onClick.Invoke();
        // With nothing bought, the purchase fails and the restore is only requested, so the button
        // stays usable and no pref is saved.
        Assert.Contains("purchase Failed", Log);
        Assert.Contains("Store RestorePurchases", Log);
        Assert.True(ShopMenu.Instance.removeadsButton.interactable);
        Assert.False(PlayerPrefs.HasKey("remove_ads_yumyio"));
    }

    [Fact]
    public void RemoveAdsWhenPaidOrSaved()
    {
        Start();
        UM_InAppPurchaseManager.Client.purchased.Add("remove_ads_yumyio");
        // Once the product is marked as bought, the restore saves its id under its own key,
        // disables the button and hides the banner.
        Run("wait 0.1", "call InApp restoreButton");
        Assert.Equal("remove_ads_yumyio", PlayerPrefs.GetString("remove_ads_yumyio"));
        Assert.False(ShopMenu.Instance.removeadsButton.interactable);
        Assert.False(Banner.IsOnScreen);

        UM_InAppPurchaseManager.Client = new UM_InAppPurchaseManager();
        // The new client has no purchases, so this case rests only on the saved pref.
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetString("remove_ads_yumyio", "remove_ads_yumyio"));
        Assert.False(ShopMenu.Instance.removeadsButton.interactable);
        Assert.Contains("Already purchased", Log);

        GameMenu.Instance.OnClick();
        var before = Log.Length;
        // Substring limits the check to output after OnClick, because Start already printed the
        // same line.
        Run("wait 0.1");
        Assert.Contains("Already purchased", Log.Substring(before));
    }

    [Fact]
    public void SkinMenuOpensAtSavedSkin()
    {
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetInt("skinScrollerIndex", 2));
        Run("call SkinMenu OpenMenu");
        Assert.Contains("ScreenHit skin", Log);
        // The saved index 2 selects the third skin, which is drawn at scale 1.2.
        Assert.Equal(1.2f, SkinMenu.Instance.scroller.transform.GetChild(2).localScale.x);
        Run("call Example07ScrollView UpdateSelection 1");
        Assert.Equal(1, PlayerPrefs.GetInt("skinScrollerIndex"));
    }

    [Fact]
    public void MapMenuMakesAndReplacesTheMap()
    {
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetInt("mapIndexSelect", 2));
        Assert.NotNull(Find("map2"));
        Run("call MapMenu OpenMenu");
        Assert.Contains("ScreenHit map", Log);
        // Choosing map 1 saves it under both keys and puts map1 in place of map2 in the scene.
        Run("call Example06ScrollView UpdateSelection 1");
        Assert.Equal(1, PlayerPrefs.GetInt("mapIndexSelect"));
        Assert.Equal(1, PlayerPrefs.GetInt("mapScrollerIndex"));
        Assert.NotNull(Find("map1"));
        Assert.Null(Find("map2"));
    }

    [Fact]
    public void RatePromptLater()
    {
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetInt("gameDoneCount", 8));
        Assert.True(Shown(RateMenu.Instance));
        Run("call RateMenu OnClickLater", "wait 0.4");
        Assert.False(Shown(RateMenu.Instance));
        // Later sets rateLater to 8 + 3 = 11 from gameDoneCount 8.
        Assert.Equal(11, PlayerPrefs.GetInt("rateLater"));
    }

    /// <summary>
    /// Across this file the prompt shows at 4, 8 and 12 rounds done. It stays hidden at 0 or 6, at
    /// 8 when rateLater is also 8, after "never", and on a Windows player.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android, 6, 0, null)]
    [InlineData(RuntimePlatform.Android, 0, 0, null)]
    [InlineData(RuntimePlatform.Android, 8, 8, null)]
    [InlineData(RuntimePlatform.Android, 4, 0, "never")]
    [InlineData(RuntimePlatform.WindowsPlayer, 4, 0, null)]
    public void RatePromptStaysHidden(RuntimePlatform platform, int done, int later, string rate)
    {
        Start(platform, () =>
        {
            PlayerPrefs.SetInt("gameDoneCount", done);
            PlayerPrefs.SetInt("rateLater", later);
            if (rate != null) PlayerPrefs.SetString("rate", rate);
        });
        Assert.False(Shown(RateMenu.Instance));
    }

    [Fact]
    public void RatePromptNeverAndRate()
    {
        Start(RuntimePlatform.WindowsEditor, () => PlayerPrefs.SetInt("gameDoneCount", 4));
        Assert.True(Shown(RateMenu.Instance));
        Run("call RateMenu OnClickNever");
        Assert.Equal("never", PlayerPrefs.GetString("rate"));
        Start(RuntimePlatform.Android, () => PlayerPrefs.SetInt("gameDoneCount", 12));
        Run("call RateMenu OnClickRate");
        Assert.Equal("done", PlayerPrefs.GetString("rate"));
        // The store link ends with Application.identifier.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.arenagame", Log);
    }

    [Fact]
    public void PopupFadesInAndOut()
    {
        Start();
        Run("call PopupMenu OpenMenu", "wait 0.1");
        // The popup fades in over about 0.4 seconds and is part way at 0.1.
        Assert.InRange(PopupMenu.Instance.canvasGroup.alpha, 0.1f, 0.9f);
        Run("wait 0.3");
        Assert.Equal(1f, PopupMenu.Instance.canvasGroup.alpha);
        Run("call PopupMenu CloseMenu", "wait 0.4");
        Assert.False(Shown(PopupMenu.Instance));
    }

    [Fact]
    public void EscapeActsOnTheTopmostScreen()
    {
        Start();
        // Each Escape closes only the screen opened last: first Map, then Shop, and with no screen
        // left it quits.
        Run("call ShopMenu OpenMenu", "call MapMenu OpenMenu", "key Escape", "wait 0.4");
        Assert.False(Shown(MapMenu.Instance));
        Assert.True(Shown(ShopMenu.Instance));
        Run("key Escape", "wait 0.4");
        Assert.False(Shown(ShopMenu.Instance));
        Run("key Escape");
        Assert.Contains("Quit", Log);

        Start();
        var before = Log.Length;
        // 0.5 seconds after Play the game is still loading, and Escape shows no popup; 7 more
        // seconds start the round, where Escape opens the popup instead of quitting.
        Run("call MainMenu OnClickPlay", "wait 0.5", "key Escape");
        Assert.False(Shown(PopupMenu.Instance));
        Run("wait 7", "key Escape");
        Assert.True(Shown(PopupMenu.Instance));
        Assert.DoesNotContain("Quit", Log.Substring(before));
    }
}

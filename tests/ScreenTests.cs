/*
 * Drives the menu, more, tutorial and result screens through taps and the back key. The tests
 * check which level each button loads, the popups and the layer that takes input, and the share,
 * leaderboard, rate and ad calls as logged to the console. They also cover the rate popup's
 * countdown rules, localized prefabs and the sound manager. Most tests boot from the load scene,
 * then open screens with ScreenManager or by tapping the buttons the World fixture placed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : World
{
    /// <summary>
    /// Receives the application pause message like any MonoBehaviour in the scene. The flag is
    /// static so the test can read it after the yes button sends the app away.
    /// </summary>
    private class PauseProbe : MonoBehaviour
    {
        public static bool Paused;

        public void OnApplicationPause(bool pause) { Paused = pause; }
    }

    [Fact]
    public void MenuPlayOpensTheTutorialTheFirstTimeAndTheGameAfterThat()
    {
        Boot();
        // AutoShowTutorial starts true, so the first play goes to the tutorial in Auto mode. The
        // second play from the menu goes straight to the game.
        Tap("play");
        Assert.Equal("scene_tutorial", Host.LoadedLevel);
        Assert.Equal(TutorialMode.Auto, CamTutorial.Mode);
        Open(GameScreen.Menu);
        Tap("play");
        Assert.Equal("scene_game", Host.LoadedLevel);
    }

    [Fact]
    public void MenuTellFriendsSharesTheCapturedImageWithTheStoreLink()
    {
        Boot();
        Tap("tell_friends");
        // The captured share image must start with the expected signature bytes, and its length
        // appears in the logged share line.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, GameSettings.ShareImage.Take(4));
        Assert.Contains("share: Ninja Sniper | Check it out \n http://play.google.com/store/apps/details?id=" + Product.AppId
            + " | image of " + GameSettings.ShareImage.Length + " bytes", Out.ToString());
        Assert.True(InputProcessor.IsEnabled);
    }

    [Fact]
    public void MenuMoreOpensTheMoreScreenAndATapOnEmptySpaceDoesNothing()
    {
        Boot();
        // (50, 50) is away from every button, since all of them sit at y −10.
        Host.Tap(new Vector3(50f, 50f, 0f));
        Wait(1f);
        Assert.Equal("scene_menu", Host.LoadedLevel);
        Tap("more");
        Assert.Equal("scene_more", Host.LoadedLevel);
    }

    [Fact]
    public void MenuBackKeyAsksToExitAndYesSendsTheAppAwayToComeBackThroughTheLoadScreen()
    {
        Boot();
        // The first Back opens the exit popup and moves input to the PopUp layer; a second Back
        // closes it.
        Back();
        Assert.True(GameObject.Find("exit_popup"));
        Assert.Equal(GameLayer.PopUp, LayerManager.ActiveLayer);
        Back();
        Assert.False(GameObject.Find("exit_popup"));
        Back();
        // Answering no closes the popup and returns input to the UI layer.
        Tap("no");
        Assert.False(GameObject.Find("exit_popup"));
        Assert.Equal(GameLayer.UI, LayerManager.ActiveLayer);
        new GameObject("probe").AddComponent<PauseProbe>();
        Back();
        // Yes pauses the app. Resuming through Host.Pause(false) reopens the load screen, which
        // after a second has handed over to the menu.
        Tap("yes");
        Assert.True(PauseProbe.Paused);
        Host.Pause(false);
        Assert.Equal(GameScreen.Load, ScreenManager.CurrentScreen);
        Wait(1f);
        Assert.Equal(GameScreen.Load, ScreenManager.PreviousScreen);
        Assert.Equal("scene_menu", Host.LoadedLevel);
        Assert.True(InputProcessor.IsEnabled);
    }

    [Theory]
    [InlineData(GameScreen.More, "scene_menu")]
    [InlineData(GameScreen.Tutorial, "scene_more")]
    public void BackAndTheBackKeyLeaveMoreAndTheTutorialOpenedFromMore(GameScreen screen, string level)
    {
        Boot();
        CamTutorial.Mode = TutorialMode.FromMore;
        Open(screen);
        Tap("back");
        Assert.Equal(level, Host.LoadedLevel);
        Open(screen);
        Back();
        Assert.Equal(level, Host.LoadedLevel);
    }

    [Fact]
    public void MoreHighscoresShowsTheLeaderboardOnlineAndToastsOffline()
    {
        Boot();
        Open(GameScreen.More);
        Tap("highscores");
        // The leaderboard shows the saved high score, 0 by default. Offline, the same tap only
        // shows a toast.
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: best score 0", Out.ToString());
        AndroidDevice.Online = false;
        Tap("highscores");
        Assert.Contains("toast: no internet connection", Out.ToString());
        Assert.True(InputProcessor.IsEnabled);
    }

    [Fact]
    public void MoreRateOpensTheStorePageAndHowToPlayTheTutorial()
    {
        Boot();
        Open(GameScreen.More);
        Tap("rate");
        Assert.Contains("rate: market://details?id=" + Product.AppId, Out.ToString());
        // How to play opens the tutorial in FromMore mode, which shows its back button.
        Tap("how_to_play");
        Assert.Equal("scene_tutorial", Host.LoadedLevel);
        Assert.Equal(TutorialMode.FromMore, CamTutorial.Mode);
        Assert.True(GameObject.Find("back"));
    }

    [Fact]
    public void AutoTutorialHidesBackIgnoresTheBackKeyAndPlayStartsTheGame()
    {
        Boot();
        Open(GameScreen.Tutorial);
        // In Auto mode the back button is hidden and the back key leaves the level unchanged.
        Assert.False(GameObject.Find("back"));
        Back();
        Assert.Equal("scene_tutorial", Host.LoadedLevel);
        Tap("play");
        Assert.Equal("scene_game", Host.LoadedLevel);
    }

    [Fact]
    public void ResultShowsTheScoresAndItsButtonsWork()
    {
        Boot();
        Score.Init();
        Score.AddScore(7);
        // The high score is set directly to 9 while the score is 7, and the result screen shows
        // both values as they are.
        GameSettings.HighScore = 9;
        GameSettings.Screenshoot = new byte[] { 1, 2, 3 };
        Open(GameScreen.Result);
        Assert.Equal("7", GameObject.Find("score").GetComponent<TextMesh>().text);
        Assert.Equal("9", GameObject.Find("high_score").GetComponent<TextMesh>().text);
        // Share sends the three screenshot bytes set above.
        Tap("share");
        Assert.Contains("share: Ninja Sniper | Look at my score :-) \n http://play.google.com/store/apps/details?id="
            + Product.AppId + " | image of 3 bytes", Out.ToString());
        Tap("highscores");
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: best score 9", Out.ToString());
        Tap("replay");
        Assert.Equal("scene_game", Host.LoadedLevel);
        Open(GameScreen.Result);
        Tap("home");
        Assert.Equal("scene_menu", Host.LoadedLevel);
        Open(GameScreen.Result);
        Back();
        Assert.Equal("scene_menu", Host.LoadedLevel);
    }

    [Theory]
    [InlineData("ok", true, 0, false)]
    [InlineData("ok", false, 6, true)]
    [InlineData("no", true, 0, false)]
    [InlineData("later", true, 12, true)]
    [InlineData(null, true, 6, true)]
    public void RatePopupShowsOnceTheGamesAreCountedDownAndItsAnswersSetWhenToAskAgain(string button, bool online, int count, bool allowed)
    {
        Boot();
        GameSettings.RateSessionCount = 0;
        Open(GameScreen.Result);
        Assert.True(GameObject.Find("rate_popup"));
        AndroidDevice.Online = online;
        if (button == null) Back(); else Tap(button);
        Assert.False(GameObject.Find("rate_popup"));
        // None of the answers leaves the result level.
        Assert.Equal("scene_result", Host.LoadedLevel);
        Assert.Equal(count, GameSettings.RateSessionCount);
        Assert.Equal(allowed, GameSettings.RateShowAlowed);
        Assert.Equal(button == "ok" && online, Out.ToString().Contains("rate: market://"));
        Assert.Equal(button == "ok" && !online, Out.ToString().Contains("toast: no internet connection"));
    }

    [Fact]
    public void ResultShowsAnInterstitialOnceEnoughGamesHavePassed()
    {
        Boot();
        // Three counted games make an interstitial due on the next result screen. The second
        // result screen shows none, so the log holds exactly one ad line.
        for (int i = 0; i < 3; i++) AdService.Instance.UpdateCount();
        Open(GameScreen.Result);
        Assert.Contains("ad: interstitial shown and closed", Out.ToString());
        Assert.True(InputProcessor.IsEnabled);
        Open(GameScreen.Result);
        Assert.False(AdService.Instance.LoadedAndCanShow);
        Assert.Single(Out.ToString().Split('\n'), line => line.StartsWith("ad:"));
    }

    [Fact]
    public void LocalizableTakesTheCurrentLanguagesPrefab()
    {
        AndroidDevice.Language = "de";
        // The load scene and one frame are enough to set the language to de before the labels are
        // built.
        LoadScene.Build();
        Host.Frame();
        var en = Host.Prefab(new GameObject("en"));
        var de = Host.Prefab(new GameObject("de"));
        var label = Obj("label").AddComponent<Localizable>();
        label.Objects = new[] { new LocalizedObject { Language = GameLang.en, Object = en }, new LocalizedObject { Language = GameLang.de, Object = de } };
        // An existing child of the label must be removed when the language's prefab is added.
        Obj("old", label.gameObject);
        var none = Obj("none").AddComponent<Localizable>();
        // This one has only an en entry, so under de it gets no object at all: there is no
        // fallback.
        none.Objects = new[] { label.Objects[0] };
        Host.Frame();
        Assert.Equal("de(Clone)", label.transform.GetChild(0).name);
        Assert.Equal(1, label.transform.childCount);
        Assert.Equal(0, none.transform.childCount);
    }

    [Fact]
    public void SoundManagerPlaysItsNamedSourcesAndTheMusicOnlyOnce()
    {
        Boot();
        Open(GameScreen.Menu);
        // The menu was opened twice, by Boot and here, but its music played once. Only the punch
        // sound was played directly.
        SoundManager.PlayPunch();
        var sounds = GameObject.Find("game_manager").transform;
        Assert.Equal(1, sounds.FindChild("music").GetComponent<AudioSource>().Plays);
        Assert.Equal(1, sounds.FindChild("punch").GetComponent<AudioSource>().Plays);
        Assert.Equal(0, sounds.FindChild("die").GetComponent<AudioSource>().Plays);
    }
}

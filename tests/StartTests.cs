/*
 * Checks start-up: the game manager opening the menu, the device language choosing the strings,
 * and saved settings keeping their defaults and surviving a reload of the preferences file.
 */
using UnityEngine;
using Xunit;

public class StartTests : World
{
    [Fact]
    public void GameManagerOpensTheMenuOnceAllThreeInitsReport()
    {
        LoadScene.Build();
        Host.Frame();
        // The menu screen is set after the first frame and its level loads on the next, with
        // game_manager kept across the load.
        Assert.Equal(GameScreen.Menu, ScreenManager.CurrentScreen);
        Host.Frame();
        Assert.Equal("scene_menu", Host.LoadedLevel);
        Assert.True(GameObject.Find("game_manager"));
    }

    [Theory]
    [InlineData("ru", GameLang.ru, "Ниндзя Снайпер")]
    [InlineData("kk", GameLang.ru, "Ниндзя Снайпер")]
    [InlineData("ja", GameLang.ja, "忍者の スナイパー")]
    [InlineData("pt", GameLang.en, "Ninja Sniper")]
    public void DeviceLanguagePicksTheStrings(string device, GameLang language, string title)
    {
        AndroidDevice.Language = device;
        Boot();
        Assert.Equal(language, GM.Language);
        Assert.Equal(title, Strings.Get(StringValues.title));
    }

    [Fact]
    public void SavedSettingsStartAtTheirDefaultsAndSurviveARestart()
    {
        // The countdown's default follows the limit set here.
        GameSettings.RateSessionCountLimit = 6;
        Assert.Equal(6, GameSettings.RateSessionCount);
        Assert.True(GameSettings.RateShowAlowed);
        Assert.True(GameSettings.AutoShowTutorial);
        Assert.Equal(0, GameSettings.HighScore);
        GameSettings.RateSessionCount = 2;
        GameSettings.RateShowAlowed = false;
        GameSettings.AutoShowTutorial = false;
        GameSettings.HighScore = 42;
        // Setting the same path again serves as a restart, so the values below are read back from
        // the saved file.
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Assert.Equal(2, GameSettings.RateSessionCount);
        Assert.False(GameSettings.RateShowAlowed);
        Assert.False(GameSettings.AutoShowTutorial);
        Assert.Equal(42, GameSettings.HighScore);
    }
}

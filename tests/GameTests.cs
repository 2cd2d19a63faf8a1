/*
 * Plays the game scene through the shared World fixture and checks its rules: the fade-in that
 * starts play, the player's star bursting an enemy for a point, a friend scoring at home and
 * killing the player when hit, an enemy at home ending the game, the difficulty curve and the 999
 * cap, the object pool, the menu's fake emitter and the screenshot maker. Helpers place pooled
 * enemies and friends by hand once Play has stopped the spawner. Tests then advance time with Wait
 * or Host.Frame and count the active copies in each pool.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : World
{
    /// <summary>Opens the game, waits for its fade-in, then stops the player and the emitter.</summary>
    private void Play()
    {
        Boot();
        Open(GameScreen.Game, 1f);
        GameState.IsRunning = false;
    }

    private static GameObject Enemy(float x, float y)
    {
        // ReleaseObject gets an action that calls the copy's UpdateColor. The pool hands out null
        // once all of its copies are active (eight in the game scene), so callers must leave one
        // free.
        var enemy = GamePool.Enemies.ReleaseObject(e => e.GetComponent<Enemy>().UpdateColor());
        enemy.transform.position = new Vector3(x, y, 0f);
        return enemy;
    }

    private static GameObject Friend(float x, float y)
    {
        var friend = GamePool.Friends.ReleaseObject(f => f.GetComponent<Friend>().UpdateColor());
        friend.transform.position = new Vector3(x, y, 0f);
        return friend;
    }

    private static GameObject[] Copies(string prefab)
    {
        // Relies on World.Pool naming each pool object after its prefab plus "_pool". The copies
        // are that object's children, taken in child order whether active or not.
        var pool = GameObject.Find(prefab + "_pool").transform;
        return Enumerable.Range(0, pool.childCount).Select(i => pool.GetChild(i).gameObject).ToArray();
    }

    private static int Active(string prefab) { return Copies(prefab).Count(g => g.activeSelf); }

    [Fact]
    public void TheFadeInStartsPlayAndTheEmitterSpawnsEnemiesAndFriends()
    {
        Boot();
        GameState.IsRunning = true;
        // IsRunning is forced on beforehand, so the asserts show that opening the game clears it
        // during the fade. At 0.3 s the fade is still running; at 0.3 + 0.7 s it is over.
        Open(GameScreen.Game, 0.3f);
        Assert.False(GameState.IsRunning);
        Assert.False(InputProcessor.IsEnabled);
        Wait(0.7f);
        Assert.True(GameState.IsRunning);
        Assert.True(InputProcessor.IsEnabled);
        Assert.Equal(GameLayer.Default, LayerManager.ActiveLayer);
        // With one spawn per second at the starting difficulty (see the speed test), 2.5 s more
        // leaves room for at least two spawns.
        Wait(2.5f);
        Assert.True(Active("enemy") + Active("friend") >= 2);
        Assert.True(Player.IsAlive);
        // Opening a game is expected to count the rate countdown down by one, to 5.
        Assert.Equal(5, GameSettings.RateSessionCount);
    }

    [Fact]
    public void AStarFromThePlayerBurstsAnEnemyScoresAndTakesItsColour()
    {
        Play();
        var player = Player.GetPosition();
        var enemy = Enemy(player.x, player.y + 2.3f);
        // The enemy's colour is read before the shot, because the player's body is expected to
        // take this colour once the enemy bursts.
        var colour = enemy.transform.FindChild("look").GetComponent<SpriteRenderer>().color;
        // A tap anywhere fires. The enemy 2.3 units straight above the player is in the star's
        // path.
        Host.Tap(Vector3.zero);
        Wait(0.25f);
        Assert.Equal(1, GameObject.Find("player").GetComponent<AudioSource>().Plays);
        Assert.Equal(1, Score.Current);
        Assert.Equal("1", GameObject.Find("score_indicator").GetComponent<TextMesh>().text);
        Assert.False(enemy.activeSelf);
        Assert.Equal(0, Active("bullet"));
        // Each burst leaves four explosion parts active. Over the next 2.5 s it also fires four
        // triggers in total across the round and cross explosion animators, after which every
        // piece is back in its pool.
        Assert.Equal(4, Active("explosion_part"));
        Assert.Equal(colour, GameObject.Find("body").GetComponent<SpriteRenderer>().color);
        Wait(2.5f);
        Assert.Equal(0, Active("explosion_part"));
        var blasts = Copies("round_explosion").Concat(Copies("cross_explosion")).Sum(g => g.GetComponent<Animator>().Triggers.Count);
        Assert.Equal(4, blasts);
        Assert.Equal(0, Active("round_explosion") + Active("cross_explosion"));
    }

    [Fact]
    public void AFriendAtHomeScoresAndAStarThatHitsAFriendKillsThePlayer()
    {
        Play();
        // Placed at y −3.5, above the home_base line at y −5, so that it reaches home within 0.5
        // s.
        var home = Friend(5f, -3.5f);
        Wait(0.5f);
        Assert.Equal(1, Score.Current);
        Assert.False(home.activeSelf);
        var player = Player.GetPosition();
        var hit = Friend(player.x, player.y + 2.3f);
        Host.Tap(Vector3.zero);
        Wait(0.25f);
        // Hitting a friend fires its "die" trigger and kills the player without scoring, so the
        // score stays at the 1 earned by the friend at home.
        Assert.Contains("die", hit.GetComponent<Animator>().Triggers);
        Assert.False(Player.IsAlive);
        Assert.Equal(1, Score.Current);
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(5, 5)]
    public void AnEnemyAtHomeKillsThePlayerKeepsTheHighScoreAndOpensTheResult(int before, int after)
    {
        Play();
        Score.AddScore(2);
        GameSettings.HighScore = before;
        Enemy(5f, -3.5f);
        Wait(0.3f);
        Assert.False(Player.IsAlive);
        Assert.Equal(after, GameSettings.HighScore);
        // Death does not switch screens at once, and points added after death are ignored.
        Assert.Equal(GameScreen.Game, ScreenManager.CurrentScreen);
        Score.AddScore(1);
        Assert.Equal(2, Score.Current);
        // A second later the screenshot's score text and captured image bytes are ready and the
        // result level has been loaded.
        Wait(1f);
        Assert.Equal("2", GameObject.Find("score").GetComponent<TextMesh>().text);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, GameSettings.Screenshoot.Take(4));
        Assert.Equal("scene_result", Host.LoadedLevel);
    }

    [Fact]
    public void NineHundredNinetyNinePointsEndTheGameAndSpeedsFollowTheDifficulty()
    {
        Play();
        // Starting values at difficulty factor 1.5: enemy speed 3, player speed 9 and one spawn
        // per second.
        Assert.Equal(3f, GameDifficulty.EnemySpeed);
        Assert.Equal(9f, GameDifficulty.PlayerSpeed);
        Assert.Equal(1f, GameDifficulty.EmitterInterval);
        for (int i = 0; i < 249; i++) Score.AddScore(1);
        // 249 points reach factor 2.0 (the difficulty test's fifth step). Enemy speed is then 2 ×
        // 2.0 = 4, and the spawn interval falls from 1 to 0.75.
        Assert.Equal(4f, GameDifficulty.EnemySpeed, 3);
        Assert.Equal(0.75f, GameDifficulty.EmitterInterval, 3);
        var enemy = Enemy(5f, 3f);
        var friend = Friend(-5f, 3f);
        Host.Frame(0.1f);
        // One 0.1 s frame moves each faller down by 0.1 × its speed: at speed 4 the enemy goes
        // from 3 to 2.6.
        Assert.Equal(3f - 0.1f * GameDifficulty.EnemySpeed, enemy.transform.position.y, 3);
        Assert.Equal(3f - 0.1f * GameDifficulty.FriendSpeed, friend.transform.position.y, 3);
        for (int i = 249; i < 999; i++) Score.AddScore(1);
        // 999 points put the factor at its 3.0 cap, which gives enemy speed 6.
        Assert.Equal(6f, GameDifficulty.EnemySpeed, 3);
        Assert.True(Player.IsAlive);
        // The point past 999 ends the game and is not counted.
        Score.AddScore(1);
        Assert.False(Player.IsAlive);
        Assert.Equal(999, Score.Current);
    }

    [Fact]
    public void GameDifficultyMovesItsFactorTowardsEachStepsTargetAndCapsIt()
    {
        Score.Init();
        GameDifficulty.Reset();
        GameDifficulty.Reset();
        // Each target is the factor expected once the score reaches the matching entry, and
        // EnemySpeed is read as twice that factor: 149 points give 1.8, so speed 3.6. The last two
        // steps show the cap at 3.0.
        float[] targets = { 1.5f, 1.6f, 1.7f, 1.8f, 2.0f, 3.0f, 3.0f };
        int[] scores = { 24, 49, 99, 149, 249, 499, 700 };
        for (int step = 0; step < scores.Length; step++)
        {
            while (Score.Current < scores[step]) Score.AddScore(1);
            Assert.Equal(targets[step] * 2f, GameDifficulty.EnemySpeed, 3);
        }
    }

    [Fact]
    public void APoolHandsOutItsFirstFreeCopyAndNullWhenAllAreBusy()
    {
        var enemy = Obj("enemy");
        enemy.AddComponent<Enemy>();
        var pool = Pool(enemy, 2);
        // One frame lets the pool create its two copies as children of enemy_pool.
        Host.Frame();
        var copies = Copies("enemy");
        // Copies come out in child order. A busy pool returns null, and deactivating a copy frees
        // it again.
        Assert.Same(copies[0], pool.ReleaseObject());
        Assert.Same(copies[1], pool.ReleaseObject());
        Assert.Null(pool.ReleaseObject());
        copies[0].SetActive(false);
        Assert.Same(copies[0], pool.ReleaseObject());
    }

    [Fact]
    public void TheMenusEmitterSpawnsWithoutAPlayerAndItsDestructorReturnsWhatItTouches()
    {
        Boot();
        // Boot ends on the menu, whose fake emitter has already spawned here even though the scene
        // has no player.
        var spawned = Copies("enemy").Concat(Copies("friend")).Where(g => g.activeSelf).ToArray();
        Assert.NotEmpty(spawned);
        // With the emitter stopped, every copy checked below was spawned earlier. The menu
        // destructor at y −6 is expected to return each of them within 2.5 s.
        GameObject.Find("emitter").SetActive(false);
        Wait(2.5f);
        Assert.All(spawned, g => Assert.False(g.activeSelf));
    }

    [Fact]
    public void ScreenshotMakerSlowsTimeAndSavesAJpgAboutEverySecondOfRealTime()
    {
        var cwd = Directory.GetCurrentDirectory();
        var dir = Directory.CreateTempSubdirectory().FullName;
        // The folder path below is rooted only on Windows. Elsewhere it names a folder in the
        // working directory, which is switched to a temporary one and restored in finally.
        Directory.SetCurrentDirectory(dir);
        try
        {
            Directory.CreateDirectory(@"c:\screenshot");
            var cam = Obj("camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            Obj("screenshot_maker").AddComponent<ScreenshotMaker>();
            // 26 frames of 0.1 s make 2.6 s of real time, which are expected to give three camera
            // renders and a time scale of 0.1.
            for (int i = 0; i < 26; i++) Host.Frame(0.1f);
            Assert.Equal(0.1f, Time.timeScale);
            Assert.Equal(3, cam.GetComponent<Camera>().Renders);
            var shot = Directory.GetFiles(@"c:\screenshot").First();
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(shot).Take(2));
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(dir, true);
        }
    }
}

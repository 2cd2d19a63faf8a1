// A fresh world for each test, and the objects each scene holds, as Unity would build them from
// the scene files; the tests share static state, so they run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test class. The constructor gives each test a fresh host and an empty preferences
/// file, English on an online device, default layers and tutorial mode, captured console output,
/// and a builder for each level name. Dispose fails the test if the host recorded any errors.
/// </summary>
public abstract class World : IDisposable
{
    /// <summary>
    /// Frame length used by Wait: 0.05 s, twenty frames a second.
    /// </summary>
    protected const float Step = 0.05f;
    /// <summary>
    /// Receives all console output once the constructor redirects it. Tests look here for the
    /// share, rate, leaderboard, toast and ad lines.
    /// </summary>
    protected readonly StringWriter Out = new StringWriter();
    /// <summary>
    /// GetTempFileName creates an empty file. The constructor deletes it so the preferences start
    /// with no saved values and read as defaults.
    /// </summary>
    private readonly string _prefs = Path.GetTempFileName();

    protected World()
    {
        Host.Reset();
        File.Delete(_prefs);
        PlayerPrefs.FilePath = _prefs;
        AndroidDevice.Language = "en";
        AndroidDevice.Online = true;
        GameState.IsRunning = false;
        LayerManager.Init();
        CamTutorial.Mode = TutorialMode.Auto;
        Console.SetOut(Out);
        // Each builder runs when its level loads. The load scene also needs the CamLoad camera,
        // the same one Boot adds.
        Host.Scenes["scene_load"] = () => { LoadScene.Build(); Cam<CamLoad>(); };
        Host.Scenes["scene_menu"] = Menu;
        Host.Scenes["scene_more"] = More;
        Host.Scenes["scene_tutorial"] = Tutorial;
        Host.Scenes["scene_result"] = Result;
        Host.Scenes["scene_game"] = Game;
    }

    public void Dispose()
    {
        File.Delete(_prefs);
        // Errors are checked after the file is removed, so a failing test still cleans up.
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    /// <summary>Starts the game from the load scene and waits until the menu takes input.</summary>
    protected void Boot()
    {
        LoadScene.Build();
        Cam<CamLoad>();
        // One second, about twenty frames, lets the load screen hand over to the menu and its
        // input.
        Wait(1f);
    }

    protected void Open(GameScreen screen, float seconds = 1.5f)
    {
        ScreenManager.SetScreen(screen);
        Wait(seconds);
    }

    protected static void Wait(float seconds)
    {
        // Advances time in frames of Step until the running total reaches the given seconds.
        // Wait(0.25f) runs five or six frames, since float rounding of t decides whether the 0.25
        // mark counts.
        for (float t = 0f; t < seconds; t += Step) Host.Frame(Step);
    }

    protected static void Tap(string name)
    {
        // Taps at the button's world position, then waits 1.5 s so its click animation can call
        // Clicked and any level change can finish.
        Host.Tap(GameObject.Find(name).transform.position);
        Wait(1.5f);
    }

    protected static void Back()
    {
        // Escape is the back key.
        Host.Press(KeyCode.Escape);
        Wait(1.5f);
    }

    protected static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0f);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Every screen camera has the MainCamera tag, a Camera, a tint child with a SpriteRenderer and
    /// the screen's own script, which is returned.
    /// </summary>
    private static T Cam<T>() where T : Component, new()
    {
        var cam = Obj("camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Obj("tint", cam).AddComponent<SpriteRenderer>();
        return cam.AddComponent<T>();
    }

    /// <summary>
    /// Buttons sit at y −10 with distinct x values so each tap hits one collider. A popup's buttons
    /// go on the Popup layer, all others on UI, and the animator's click event calls the script's
    /// Clicked method.
    /// </summary>
    private static GameObject Button<T>(string name, float x, GameObject parent = null, string layer = "UI") where T : Component, new()
    {
        var button = Obj(name, parent, x, -10f);
        button.layer = LayerMask.NameToLayer(layer);
        button.AddComponent<T>();
        button.AddComponent<AudioSource>();
        button.AddComponent<Collider2D>();
        button.AddComponent<Animator>().Events["click"] = "Clicked";
        return button;
    }

    /// <summary>
    /// Popups start inactive, so GameObject.Find sees them only while shown. The show and close
    /// animation events call ShowComplete and CloseComplete.
    /// </summary>
    private static GameObject Popup<T>(string name) where T : Component, new()
    {
        var popup = Obj(name);
        popup.AddComponent<T>();
        var animator = popup.AddComponent<Animator>();
        animator.Events["show"] = "ShowComplete";
        animator.Events["close"] = "CloseComplete";
        popup.SetActive(false);
        return popup;
    }

    protected static Pool Pool(GameObject prefab, int size)
    {
        // The pool object is named after the prefab plus "_pool", which the tests' Copies helper
        // relies on. Its copies exist only after a frame.
        var pool = Obj(prefab.name + "_pool").AddComponent<Pool>();
        pool.pooledGameObject = Host.Prefab(prefab);
        pool.size = size;
        return pool;
    }

    private static GameObject Prefab<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        var prefab = Obj(name);
        prefab.tag = tag;
        prefab.AddComponent<T>();
        prefab.AddComponent<SpriteRenderer>();
        return prefab;
    }

    protected static void Falling()
    {
        // Both falling types are tagged with their own names. The enemy's look child holds the
        // colour the player takes, and the friend's Animator receives its die trigger.
        var enemy = Prefab<Enemy>("enemy", "enemy");
        enemy.AddComponent<Collider2D>();
        Obj("look", enemy).AddComponent<SpriteRenderer>();
        Pool(enemy, 8);
        var friend = Prefab<Friend>("friend", "friend");
        friend.AddComponent<Collider2D>();
        friend.AddComponent<Animator>();
        Pool(friend, 8);
    }

    private static void Menu()
    {
        var cam = Cam<CamMenu>();
        // The exit popup's yes and no buttons go on the Popup layer at x 10 and 12, clear of the
        // menu buttons at x 0, 2 and 4.
        cam.exit_popup = Popup<ExitPopUp>("exit_popup");
        Button<ButtonPopupExitYes>("yes", 10f, cam.exit_popup, "Popup");
        Button<ButtonPopupExitNo>("no", 12f, cam.exit_popup, "Popup");
        Button<ButtonMenuPlay>("play", 0f);
        Button<ButtonMenuTellFriends>("tell_friends", 2f);
        Button<ButtonMenuMore>("more", 4f);
        var share = Obj("share").AddComponent<ShareObject>();
        share.Cam = Obj("share_camera");
        share.Cam.AddComponent<Camera>();
        Falling();
        // The menu's emitter is marked fake, and the destructor 12 units below it, with a 20-wide
        // collider, returns whatever falls.
        Obj("emitter", null, 0f, 6f).AddComponent<Emitter>().IsFake = true;
        var destructor = Obj("menu_destructor", null, 0f, -6f);
        destructor.AddComponent<MenuDestructor>();
        destructor.AddComponent<Collider2D>().Size = new Vector2(20f, 1f);
    }

    private static void More()
    {
        Cam<CamMore>();
        Button<ButtonMoreBack>("back", 0f);
        Button<ButtonMoreHighscores>("highscores", 2f);
        Button<ButtonMoreHowToPlay>("how_to_play", 4f);
        Button<ButtonMoreRate>("rate", 6f);
    }

    private static void Tutorial()
    {
        var cam = Cam<CamTutorial>();
        cam._button_back = Button<ButtonTutorialBack>("back", 0f);
        cam._button_play = Button<ButtonTutorialPlay>("play", 2f);
        cam._tutorial = Obj("tutorial");
    }

    private static void Result()
    {
        var cam = Cam<CamResult>();
        cam._score = Obj("score").AddComponent<TextMesh>();
        cam._highScore = Obj("high_score").AddComponent<TextMesh>();
        cam._ratePopUp = Popup<RatePopup>("rate_popup");
        Button<ButtonRatePopupOk>("ok", 10f, cam._ratePopUp, "Popup");
        Button<ButtonRatePopupNo>("no", 12f, cam._ratePopUp, "Popup");
        Button<ButtonRatePopupMaybeLater>("later", 14f, cam._ratePopUp, "Popup");
        Button<ButtonResultHome>("home", 0f);
        Button<ButtonResultReplay>("replay", 2f);
        Button<ButtonResultShare>("share", 4f);
        Button<ButtonResultHighscores>("highscores", 6f);
    }

    private static void Game()
    {
        Cam<CamGame>();
        // The player sits at y −4, one unit above the 20-wide home_base line at y −5; the bullet
        // destructor is at y 7, above the emitter.
        var player = Obj("player", null, 0f, -4f);
        player.AddComponent<AudioSource>();
        player.AddComponent<Player>().body = Obj("body", player).AddComponent<SpriteRenderer>();
        Obj("look", player);
        Obj("emitter", null, 0f, 6f).AddComponent<Emitter>();
        var home = Obj("home_base", null, 0f, -5f);
        home.tag = "homebase";
        home.AddComponent<Collider2D>().Size = new Vector2(20f, 1f);
        Obj("bullet_destructor", null, 0f, 7f).AddComponent<Collider2D>().Size = new Vector2(20f, 1f);
        var score = Obj("score_indicator");
        score.AddComponent<TextMesh>();
        score.AddComponent<ScoreIndicator>();
        var screenshot = Obj("screenshot");
        Obj("score", screenshot).AddComponent<TextMesh>();
        screenshot.AddComponent<Screenshot>().CameraObject = Obj("screenshot_camera");
        screenshot.GetComponent<Screenshot>().CameraObject.AddComponent<Camera>();
        var bullet = Prefab<Bullet>("bullet", "bullet");
        bullet.AddComponent<Collider2D>().Size = new Vector2(0.3f, 0.3f);
        Pool(bullet, 5);
        Falling();
        // Two explosions, then eight each of parts, round explosions and cross explosions. Each
        // cross explosion has vertical and horizontal children with their own SpriteRenderers.
        Pool(Obj("explosion"), 2).pooledGameObject.AddComponent<Explosion>();
        var part = Prefab<ExplosionPart>("explosion_part");
        part.AddComponent<Rigidbody2D>();
        Pool(part, 8);
        var round = Prefab<RoundExplosion>("round_explosion");
        round.AddComponent<Animator>();
        Pool(round, 8);
        var cross = Prefab<CrossExplosion>("cross_explosion");
        cross.AddComponent<Animator>();
        cross.AddComponent<Rigidbody2D>();
        Obj("vertical", cross).AddComponent<SpriteRenderer>();
        Obj("horizontal", cross).AddComponent<SpriteRenderer>();
        Pool(cross, 8);
    }
}

// Does the host's part for the load scene: builds the game manager, runs frames until the menu is
// asked for, and prints the screen and the language it reached.
using System;
using UnityEngine;

var gm = new GameObject("game_manager");
gm.AddComponent<GM>();
gm.AddComponent<AdService>();
gm.AddComponent<PlayService>();
gm.AddComponent<InputProcessor>();
gm.AddComponent<SoundManager>();
foreach (var sound in new[] { "punch", "die", "friend", "spawn", "popup", "blast", "music", "laser" })
{
    var child = new GameObject(sound);
    child.AddComponent<AudioSource>();
    child.transform.SetParent(gm.transform);
}

for (int frame = 0; frame < 100 && ScreenManager.CurrentScreen != GameScreen.Menu; frame++)
{
    Host.Frame();
}

Console.WriteLine("screen: " + ScreenManager.CurrentScreen + ", language: " + GM.Language + ", title: " + Strings.Get(StringValues.title));

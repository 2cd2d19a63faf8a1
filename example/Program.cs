// Does the host's part for the load scene: builds the game manager, runs frames until the menu is
// asked for, and prints the screen and the language it reached.
using System;
using UnityEngine;

LoadScene.Build();

for (int frame = 0; frame < 100 && ScreenManager.CurrentScreen != GameScreen.Menu; frame++)
{
    Host.Frame();
}

Console.WriteLine("screen: " + ScreenManager.CurrentScreen + ", language: " + GM.Language + ", title: " + Strings.Get(StringValues.title));

/*
 * Identifies the game's screens; because None comes before Tutorial, Tutorial has the value 7.
 */
using System;

[Serializable]
public enum GameScreen
{
    Load,
    Splash,
    Menu,
    Game,
    Result,
    More,
    None,
    Tutorial
}

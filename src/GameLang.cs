/*
 * Lists the five languages the game can be set to, as two-letter codes.
 */
using System;

[Serializable]
public enum GameLang
{
    en,
    ru,
    ja,
    ko,
    de
}

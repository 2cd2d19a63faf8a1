/*
 * Defines tutorial start modes and the keys for localized texts; only TutorialMode is marked
 * serializable.
 */
using System;

[Serializable]
public enum TutorialMode{
    Auto,
    FromMore,
}

public enum StringValues
{
    title,
    rate_error,
    share_game_text,
    share_score_text,
    toast_no_internet
}

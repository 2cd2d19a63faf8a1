// The load scene's objects, as Unity would create them from the scene file.
using UnityEngine;

public static class LoadScene
{
    public static readonly string[] Sounds = { "punch", "die", "friend", "spawn", "popup", "blast", "music", "laser" };

    /// <summary>The game manager with its services and SoundManager's named sources.</summary>
    public static GameObject Build()
    {
        var gm = new GameObject("game_manager");
        gm.AddComponent<GM>();
        gm.AddComponent<AdService>();
        gm.AddComponent<PlayService>();
        gm.AddComponent<InputProcessor>();
        gm.AddComponent<SoundManager>();
        foreach (var sound in Sounds)
        {
            var child = new GameObject(sound);
            child.AddComponent<AudioSource>();
            child.transform.SetParent(gm.transform);
        }
        return gm;
    }
}

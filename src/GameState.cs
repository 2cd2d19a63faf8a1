/// <summary>
/// Holds a single static flag shared by all code, which is false until something sets it.
/// </summary>
public static class GameState
{
    public static bool IsRunning;
}

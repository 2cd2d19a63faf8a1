/// <summary>
/// Static registry of the seven object pools used by gameplay: bullets, enemies, friends,
/// explosions, explosion parts and the two blast kinds. Pools are registered by name through Set,
/// and Init clears all of them. Code that releases from a pool needs it to have been registered
/// after the last Init.
/// </summary>
public static class GamePool {

    #region pool reference

    public static Pool Bullets {
        get;
        set;
    }

    public static Pool Enemies {
        get;
        set;
    }

    public static Pool Friends {
        get;
        set;
    }

    public static Pool Explosion
    {
        get;
        set;
    }

    public static Pool ExplosionPart
    {
        get;
        set;
    }

    public static Pool RoundExplosion
    {
        get;
        set;
    }

    public static Pool CrossExplosion
    {
        get;
        set;
    }

    #endregion

    /// <summary>
    /// Clears every reference, so each pool must be registered again through Set before it is used.
    /// </summary>
    public static void Init() {

        Bullets = null;
        Enemies = null;
        Friends = null;
        Explosion = null;
        ExplosionPart = null;
        RoundExplosion = null;
        CrossExplosion = null;
    }

    /// <summary>
    /// The name must match one of the seven keys exactly; any other name is ignored and no pool
    /// changes.
    /// </summary>
    public static void Set(string name, Pool pool) {

        switch (name) {
            case "bullet":
                Bullets = pool;
                break;
            case "enemy":
                Enemies = pool;
                break;
            case "friend":
                Friends = pool;
                break;
            case "explosion":
                Explosion = pool;
                break;
            case "explosion_part":
                ExplosionPart = pool;
                break;
            case "round_explosion":
                RoundExplosion = pool;
                break;
            case "cross_explosion":
                CrossExplosion = pool;
                break;
            
        }
    }
}

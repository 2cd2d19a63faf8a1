/*
 * Declares the UI, Default and PopUp layers, whose values are 0, 1 and 2 in declared order.
 */
using System;

[Serializable]
public enum GameLayer
{
    UI,
    Default,
    PopUp
}

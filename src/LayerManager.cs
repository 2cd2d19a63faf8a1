/*
 * Holds the single input layer that touches are tested against, as both an enum value and a Unity
 * layer bitmask, starting on UI.
 */
using UnityEngine;

static public class LayerManager {
	
    static private int _activeLayerValue;
    static private GameLayer _activeLayer;

    static LayerManager()
    {
        // The static constructor sets the UI layer on first access, even if Init is never called.
        Init();
    }

    public static void Init()
    {
        SetActive(GameLayer.UI);
    }

    public static void SetActive(GameLayer l)
    {
        // The enum value and the mask are always set together; a value outside these three cases
        // leaves both unchanged. The Unity layer for PopUp is named "Popup".
        switch(l)
        {
            case GameLayer.UI:
                _activeLayerValue = LayerMask.GetMask(new[] { "UI" });
                _activeLayer = GameLayer.UI;
            break;

            case GameLayer.Default:
                _activeLayerValue = LayerMask.GetMask(new[] { "Default" });
                _activeLayer = GameLayer.Default;
            break;

            case GameLayer.PopUp:
                 _activeLayerValue = LayerMask.GetMask(new[] { "Popup" });
                 _activeLayer = GameLayer.PopUp;
            break;
        }
    }

    static public int ActiveLayerValue { get { return _activeLayerValue; } }
    static public GameLayer ActiveLayer { get { return _activeLayer; } }

}

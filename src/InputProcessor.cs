/*
 * Routes player input to whatever screen is current. Each frame, while enabled, touches that began
 * are hit-tested against the colliders of LayerManager's active layer and passed to Button.Click,
 * or fire the player during play. The back key closes the top popup or returns to the previous
 * screen. The same touch does different things as ScreenManager.CurrentScreen and
 * LayerManager.ActiveLayer change. One instance survives scene loads, and the static Off and On
 * methods toggle the flag that gates all processing.
 */
using UnityEngine;

public class InputProcessor : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared with any duplicate destroyed in Awake, and Off and On work before
    /// any instance exists.
    /// </summary>
    private static bool _isEnabled; 
    static private InputProcessor _instance;

    protected void Awake()
    {
        // The first instance wins and survives scene loads; later copies are destroyed and leave
        // the static flag as it is.
        if (_instance == null)
        {
            _isEnabled = false;
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected void Start()
    {
        // Enabling here overrides any Off call made before this object's first frame.
        _isEnabled = true;
    }

	protected void Update () {
        // Touch and Escape are both handled in GrabAndroidInput, so the back key works on this
        // path too.
        if(_isEnabled)
	        GrabAndroidInput();
	}

    private void GrabWindowsInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ProcessTouch(Input.mousePosition);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ProcessEscapeButton();
        }
    }

    private void ProcessEscapeButton()
    {
        switch(ScreenManager.CurrentScreen)
        {
            case GameScreen.Load:
            break;

            case GameScreen.Splash:
            break;

            case GameScreen.Menu:
                // In the menu, back on the UI layer asks to exit and on the popup layer closes the
                // popup; on the Default layer it does nothing.
                switch(LayerManager.ActiveLayer)
                {
                    case GameLayer.UI:
                    CamMenu.Instance.ShowExitPopUp();
                    break;
                
                    case GameLayer.Default:
                    break;
                    
                    case GameLayer.PopUp:

                    CamMenu.Instance.ClosePopUp();
                    break;
                }
            break;

            case GameScreen.Game:
            break;

            case GameScreen.Result:

            switch(LayerManager.ActiveLayer)
            {
                case GameLayer.UI:
                 // The screen switches to Menu only in the close callback, after the result view
                 // has finished closing.
                 CamResult.Instance.Close(() =>
                    {
                        ScreenManager.SetScreen(GameScreen.Menu);
                    });
                break;
           
                case GameLayer.PopUp:
                CamResult.Instance.ClosePopUp();
                break;
        }
            break;

        case GameScreen.More:
            CamMore.Instance.Close(() =>
                {
                    ScreenManager.SetScreen(GameScreen.Menu);
                });
            
            break;

        case GameScreen.Tutorial:

            // Back from a tutorial opened from the More screen returns there; in other tutorial
            // modes the key is ignored.
            if(CamTutorial.Mode == TutorialMode.FromMore)
            {
                CamTutorial.Instance.Close(() =>
                           {
                               ScreenManager.SetScreen(GameScreen.More);
                           });
            }

           
        break;


            case GameScreen.None:
            break;
        }
    }

    private void GrabAndroidInput()
    {
        if (Input.touchCount > 0)
        {
            // Every touch that began this frame is handled, so two fingers landing together
            // produce two clicks.
            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    ProcessTouch(touch.position);
                }
            }
        }
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ProcessEscapeButton();
        }
    }

    private void ProcessTouch(Vector3 pos)
    {
        switch(ScreenManager.CurrentScreen)
        {
            case GameScreen.Load:
            break;

            case GameScreen.Splash:
            break;

            case GameScreen.Menu:
            case GameScreen.Result:
            case GameScreen.Tutorial:
            case GameScreen.More:

                // Converts screen pixels to world space and keeps x and y for the 2D overlap test.
                // Only colliders on the active layer can be hit, so while the popup layer is
                // active only popup buttons respond.
                var worldPoint = Camera.main.ScreenToWorldPoint(pos);
                var p = new Vector2(worldPoint.x, worldPoint.y);
                int layerMask = LayerManager.ActiveLayerValue;
                var col = Physics2D.OverlapPoint(p, layerMask);
                // A Collider2D reads as false when nothing lies under the point, so taps on empty
                // space do nothing.
                if (col)
                    Button.Click(col.gameObject);
            break;
            
            case GameScreen.Game:
  
                // During play the active layer decides: UI taps go through the same hit test,
                // Default taps fire the player wherever they land, and taps on the PopUp layer are
                // ignored.
                switch(LayerManager.ActiveLayer)
                {
                    case GameLayer.UI:
                        var worldPoint2 = Camera.main.ScreenToWorldPoint(pos);
                        var p2 = new Vector2(worldPoint2.x, worldPoint2.y);
                        int layerMask2 = LayerManager.ActiveLayerValue;
                        var col2 = Physics2D.OverlapPoint(p2, layerMask2);
                        if (col2)
                            Button.Click(col2.gameObject);
                    break;
                    
                    case GameLayer.Default:
                    Player.Fire();
                    break;
                }
            break;

            case GameScreen.None:
            break;
        }
    }

    static public bool IsEnabled { get { return _isEnabled; } }
    static public InputProcessor Instance { get { return _instance; } }

    static public void Off()
    {
        _isEnabled = false;
    }

    static public void On()
    {
        _isEnabled = true;
    }

}

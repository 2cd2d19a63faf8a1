/*
 * Persistent game manager that starts the platform plugin, ad service and play service, then loads
 * the menu once all three report ready. Awake keeps a single instance alive across scene loads.
 * Start resets the readiness flags and starts each service; the services mark completion through
 * AdServiceInitCompleted and PlayServiceInitCompleted, and Update polls the combined flag each
 * frame. The Plugin methods wrap static calls on Java helper classes, which are resolved by name
 * from the plugin package. Each wrapper swallows any exception. When the app resumes after
 * SetExitFlag, it loads the Load screen and then returns to the menu.
 */
using UnityEngine;

public class GM : MonoBehaviour
{
	
	/// <summary>
	/// One of the three flags that InitCompleted requires; AdServiceInitCompleted sets it.
	/// </summary>
	private bool _adServiceInitCompleted;
	
	private bool _playServiceInitCompleted;
	
	private bool _gamePluginInitCompleted;
	
	/// <summary>
	/// Stays true until the first frame on which InitCompleted holds, so the menu loads only once.
	/// </summary>
	private bool _waitingForInitCompleted;
	
	/// <summary>
	/// SetExitFlag sets this, and the next resume from pause consumes it.
	/// </summary>
	private bool _exitFlag;
	
	/// <summary>
	/// Set on resume after an exit, so that Update moves from the Load screen to the Menu.
	/// </summary>
	private bool _waitingForLoadScreen;
	
	/// <summary>
	/// These Java helper classes are resolved in InitGamePlugin and disposed in Clear.
	/// </summary>
	private AndroidJavaClass _languageHelperClass;
	private AndroidJavaClass _rateHelperClass;
	private AndroidJavaClass _shareHelperClass;
	private AndroidJavaClass _quitHelperClass;
	private AndroidJavaClass _internetHelperClass;
	private AndroidJavaClass _toastHelperClass;
	
	private static GM _instance = null;
	
	protected void Start()
	{
		Screen.fullScreen = false;
		
		_waitingForInitCompleted = true;
		
		_gamePluginInitCompleted = false;
		
		_adServiceInitCompleted = false;
		
		_playServiceInitCompleted = false;
		
		// The rate limit must be set before any rate prompt reads it.
		InitSettings();
		
		InitGamePlugin();
		
		AdService.Instance.Init();
		
		PlayService.Instance.Init();
	}
	
	protected void Update()
	{
		if (InitCompleted)
		{
			// Clearing the flag right away keeps later frames from reloading the menu.
			if (_waitingForInitCompleted)
			{
				_waitingForInitCompleted = false;
				ScreenManager.SetScreen(GameScreen.Menu);
			}
		}
		
		if (_waitingForLoadScreen)
		{
			// SetScreen records the new screen immediately, so this usually fires on the frame
			// after a resume.
			if (ScreenManager.CurrentScreen == GameScreen.Load)
			{
				_waitingForLoadScreen = false;
				ScreenManager.SetScreen(GameScreen.Menu);
			}
		}
	}
	
	protected void Awake()
	{
		// A second GM, such as one in a reloaded scene, destroys itself, so only the first
		// instance survives.
		if (_instance != null && _instance != this) 
		{
			Destroy(gameObject);
            return;
        }
        
		_instance = this;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		DontDestroyOnLoad(gameObject);
	}
	
	public void OnApplicationPause(bool pause)
	{
		// Only a resume (pause is false) that follows SetExitFlag goes through the Load screen.
		if (!pause)
		{
			if (_exitFlag)
			{
				_exitFlag = false;
				
				_waitingForLoadScreen = true;
				
				ScreenManager.SetScreen(GameScreen.Load);
			}
		}
	}
	
	private void InitSettings()
	{
		GameSettings.RateSessionCountLimit = 6;
	}
	
	/// <summary>
	/// OnEnable runs before Start, so this runs twice at startup. Clear first disposes the helpers
	/// that the earlier call created.
	/// </summary>
	private void InitGamePlugin()
	{
		Clear();
		
		_languageHelperClass = new AndroidJavaClass(Product.PluginId + ".LanguageHelper");
		_rateHelperClass = new AndroidJavaClass(Product.PluginId + ".RateHelper");
		_shareHelperClass = new AndroidJavaClass(Product.PluginId + ".ShareHelper");
		_quitHelperClass = new AndroidJavaClass(Product.PluginId + ".QuitHelper");
		_internetHelperClass = new AndroidJavaClass(Product.PluginId + ".InternetHelper");
		_toastHelperClass = new AndroidJavaClass(Product.PluginId + ".ToastHelper");
		
		SetLanguage();
		
		// Strings.Init needs Language, so SetLanguage must run before it.
		Strings.Init(Language);
				
		_gamePluginInitCompleted = true;
	}
	
	private void Clear()
	{
		// Before the first init, the fields are null. The resulting exception is swallowed here.
		try
		{
			_languageHelperClass.Dispose();
			_rateHelperClass.Dispose();
			_shareHelperClass.Dispose();
			_quitHelperClass.Dispose();
			_internetHelperClass.Dispose();
			_toastHelperClass.Dispose();
		}
		catch
		{
		}
	}
	
	public void OnApplicationQuit()
	{
		Clear();
	}
	
	public void OnDestroy()
	{
		Clear();
	}
	
	public void OnDisable()
	{
		Clear();
	}
	
	public void OnEnable()
	{
		InitGamePlugin();
	}
	
	public static GM Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public static GameLang Language
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Maps the device language code from the plugin to a GameLang. The codes kk, be, uk and ru all
	/// map to ru, and any unknown code falls back to en. In debug mode, the editor language
	/// replaces the result.
	/// </summary>
	private void SetLanguage()
	{
		GameLang l = Product.EditorModeLanguage;
		
		string gameLangCode = _languageHelperClass.CallStatic<string>("getLanguage", new object[] { });
		
		switch (gameLangCode)
		{
			case "kk":
			case "be":
			case "uk":
			case "ru":
				l = GameLang.ru;
				break;
			
			case "ja":
				l = GameLang.ja;
				break;
				
			case "ko":
				l = GameLang.ko;
				break;
				
			case "de":
				l = GameLang.de;
				break;
				
			case "en":
				l = GameLang.en;
				break;
			
			default:
				l = GameLang.en;
				break;
		}

		if (Product.IsDebug)
		{
			l = Product.EditorModeLanguage;
		}
		
		Language = l;
	}

	public void PluginRate()
	{
		try
		{
		    // Passes the app id and the localized rate_error text to the plugin's rate call.
		    _rateHelperClass.CallStatic("rate", new object[] { Product.AppId, Strings.Get(StringValues.rate_error) });	
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// Shares the image stored in GameSettings.ShareImage along with its length. The share text is
	/// the localized share_game_text, whose {0} is filled with the store link.
	/// </summary>
	public void PluginShareGame()
	{
		try
		{
			string link = "http://play.google.com/store/apps/details?id=" + Product.AppId;
			string text = string.Format(Strings.Get(StringValues.share_game_text), link); 
			string title = Strings.Get(StringValues.title);
			
			_shareHelperClass.CallStatic("share", new object[] { GameSettings.ShareImage, text, title, GameSettings.ShareImage.Length });
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// Works like PluginShareGame but sends GameSettings.Screenshoot, which
	/// Screenshot.MakeScreenShot fills.
	/// </summary>
	public void PluginShareScore()
	{
		try
		{
			string link = "http://play.google.com/store/apps/details?id=" + Product.AppId;
			string text = string.Format(Strings.Get(StringValues.share_score_text), link); 
			string title = Strings.Get(StringValues.title);
			
			_shareHelperClass.CallStatic("share", new object[] { GameSettings.Screenshoot, text, title, GameSettings.Screenshoot.Length });
		}
		catch
		{
		}
	}
	
	public void PluginQuit()
	{
		try
		{
		    _quitHelperClass.CallStatic("quit", new object[] { });	
		}
		catch
		{
		}
	}
	
	public void AdServiceInitCompleted()
	{
		_adServiceInitCompleted = true;
	}
	
	public void PlayServiceInitCompleted()
	{
		_playServiceInitCompleted = true;
	}
	
	/// <summary>
	/// True only when the ad service, the play service and the plugin have all finished starting.
	/// </summary>
	private bool InitCompleted
	{
		get
		{
			return _adServiceInitCompleted && _playServiceInitCompleted && _gamePluginInitCompleted;
		}
	}
	
	public void PluginKill()
	{
		try
		{
		    _quitHelperClass.CallStatic("kill", new object[] { });	
		}
		catch
		{
		}
	}
	
	public void SetExitFlag()
	{
		_exitFlag = true;
	}
	
	/// <summary>
	/// Unlike the other plugin calls, this one has no try/catch, so plugin errors reach the caller.
	/// </summary>
	public bool IsOnline
	{
		get
		{
			return _internetHelperClass.CallStatic<bool>("isOnline", new object[] { });
		}
	}
	
	public void Toast(string msg)
	{
		try
		{
			_toastHelperClass.CallStatic("toast" , new object[] { msg });
		}
		catch
		{
		}
	}
}

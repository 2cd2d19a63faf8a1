/*
 * Switches screens by loading the scene for each GameScreen value, and records the previous and
 * current screen. Each switch turns input off first and asks the ad service to load an ad. Any
 * error from the ad service is ignored, so the switch always goes ahead.
 */
using UnityEngine;

public static class ScreenManager
{
	private static GameScreen _currentScreen;
	
	private static GameScreen _previousScreen = GameScreen.None;
	
	public static GameScreen CurrentScreen
	{
		get
		{
			return _currentScreen;
		}
	}
	
	public static GameScreen PreviousScreen
	{
		get
		{
			return _previousScreen;
		}
	}
	
	public static void SetScreen(GameScreen screen)
	{
		InputProcessor.Off();

		try
		{
			AdService.Instance.LoadAd();
		}
		catch
		{
			// nothing
		}
		
		// The previous screen is recorded before the switch; setting the same screen twice makes
		// both values equal.
		_previousScreen = _currentScreen;
		
		_currentScreen = screen;
		
		switch (screen)
		{
			case GameScreen.Splash:
			{
				// Application.LoadLevel loads the named scene and replaces the current one.
				Application.LoadLevel("scene_splash");
			}
			break;
			
			case GameScreen.Menu:
			{
				Application.LoadLevel("scene_menu");
			}
			break;
			
			case GameScreen.Game:
			{
				Application.LoadLevel("scene_game");
			}
			break;
			
			case GameScreen.Result:
			{
				Application.LoadLevel("scene_result");
			}
			break;
			
			case GameScreen.More:
			{
				Application.LoadLevel("scene_more");
			}
			break;
			
			case GameScreen.Load:
			{
				Application.LoadLevel("scene_load");
			}
			break;
			
			case GameScreen.Tutorial:
			{
				Application.LoadLevel("scene_tutorial");
			}
			break;
			
			// None updates the recorded screens but loads nothing.
			case GameScreen.None:
			{
				
			}
			break;
		}
	}
}

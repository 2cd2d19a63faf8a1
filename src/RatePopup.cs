/*
 * Rate prompt popup driven by an Animator. Enabling the object shows the popup with input off, and
 * ShowComplete turns input back on and registers a close action with CamResult. Closing plays the
 * close animation. CloseComplete then hides the object, restores the UI layer and input, and runs
 * the action that was registered for closing.
 */
using UnityEngine;
using System;

public class RatePopup : MonoBehaviour
{
	private static RatePopup _instance;
	
	public static RatePopup Instance
	{
		get
		{
			return _instance;
		}
	}
	
	protected void Start()
	{
	}
	
	public void OnEnable()
	{
		_instance = this;
		Show();
	}
	
	public void Show()
	{
		// Drops any close action left over from an earlier popup before this one registers its
		// own.
		CamResult.Instance.ClearPopupOnCloseAction();
		
		InputProcessor.Off();
		SoundManager.PlayPopup();
		LayerManager.SetActive(GameLayer.PopUp);
		
		GetComponent<Animator>().SetTrigger("show");
	}
	
	public void ShowComplete()
	{
		GetComponent<Animator>().Play("popup_stay");
		
		InputProcessor.On();
		
		CamResult.Instance.SetPopUpCloseAction(() =>
		{
			Close(() =>
			{
				// Closing this way sets RateSessionCount to RateSessionCountLimit, which GM sets
				// to 6.
				GameSettings.RateSessionCount = GameSettings.RateSessionCountLimit;
			});
		});
	}
	
	public void Close()
	{
		InputProcessor.Off();
		
		GetComponent<Animator>().SetTrigger("close");
	}
	
	/// <summary>
	/// Registers a to run in CloseComplete, after the close animation finishes.
	/// </summary>
	public void Close(Action a)
	{
		CamResult.Instance.RegisterPopupOnCloseAction(a);
		Close();
	}
	
	public void CloseComplete()
	{
		gameObject.SetActive(false);
		
		LayerManager.SetActive(GameLayer.UI);
		
		InputProcessor.On();
		
		// The registered action runs last, after input and the UI layer are restored.
		CamResult.Instance.CallPopupOnCloseAction();
	}
}

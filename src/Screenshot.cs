/*
 * Captures a 600×260 strip of a dedicated camera's view as PNG bytes in GameSettings.Screenshoot,
 * then runs a callback. MakeScreenShot writes the current score into the child score TextMesh,
 * activates the camera and sets a flag. The next LateUpdate renders the camera into a 720×1280
 * render texture, reads the strip, and encodes it. It then frees both textures, turns the camera
 * off and calls the stored action.
 */
using UnityEngine;
using System;

public class Screenshot : MonoBehaviour
{
	public GameObject CameraObject;
	
	private Camera _cam;
	
	private static Screenshot _instance;
	
	private bool _make;
	
	private int resWidth = 720; 
	private int resHeight = 1280;
	
	private RenderTexture rt;
	private Texture2D screenShot;
	
	private Action _a;
	
	private TextMesh _score;
	
	protected void Start()
	{
		CameraObject.SetActive(false);
		
		_score = transform.FindChild("score").GetComponent<TextMesh>();
		
		_score.text = "0";
	}
	
	protected void Update()
	{
		
	}
	
	protected void Awake()
	{
		_instance = this;
	}
	
	public static Screenshot Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public void MakeScreenShot(Action a)
	{
		_score.text = Score.Current.ToString();
		
		CameraObject.SetActive(true);
		_cam = CameraObject.GetComponent<Camera>();
		_a = a;
		
		_make = true;
	}
	
	protected void LateUpdate()
	{
		if (_make)
		{
			// Destroy below makes Unity's null check report true, so both textures are recreated
			// for each capture.
			if (screenShot == null) 
			{
				rt = new RenderTexture(resWidth, resHeight, 0);
				screenShot = new Texture2D(600, 260, TextureFormat.ARGB32, false);
			}
			 
			_cam.targetTexture = rt;
			_cam.Render();
			  
			RenderTexture.active = rt;
			RenderTexture.active.Create();
			// Reads 600×260 pixels starting at (60, 510) of the 720×1280 target. Since 60 + 600 +
			// 60 = 720 and 510 + 260 + 510 = 1280, the strip is centered both ways.
			screenShot.ReadPixels(new Rect(60f, 510f, 600f, 260f), 0, 0);
			screenShot.Apply(false, false);
			  
			GameSettings.Screenshoot = screenShot.EncodeToPNG();
			
			GameObject.Destroy(screenShot);
			_cam.targetTexture = null;
			RenderTexture.active = null;
			GameObject.Destroy(rt);

			_cam.gameObject.SetActive(false);
			  
			_make = false;
			
			// The callback runs only after cleanup, once the PNG bytes are stored.
			if (_a != null)
			{
				_a();
			}
		}
	}
}

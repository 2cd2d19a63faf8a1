/*
 * Renders a camera into a 720×1280 render texture and keeps a centered 600×260 strip as PNG bytes
 * in GameSettings.ShareImage, which GM.PluginShareGame sends. Capture stores the callback and sets
 * a flag. The next LateUpdate does the capture, frees the textures, deactivates the camera and
 * runs the callback. Save writes given PNG bytes into a fixed local folder.
 */
using UnityEngine;
using System.IO;
using System;

public class ShareObject : MonoBehaviour
{
	public GameObject Cam;
	
	private Camera _cam;
	
	private bool _make;
	
	private int resWidth = 720; 
	private int resHeight = 1280;
	
	private RenderTexture rt;
	private Texture2D screenShot;
	
	private Action _a;
	
	private static ShareObject _instance;
	
	public static ShareObject Instance
	{
		get
		{
			return _instance;
		}
	}
	
	protected void Awake()
	{
		_instance = this;
	}
	
	protected void Start()
	{
		// The camera is active from Start and is turned off after the first capture.
		Cam.SetActive(true);
		_cam = Cam.GetComponent<Camera>();
	}
	
	private void Make()
	{
		_make = true;
	}
	
	protected void LateUpdate()
	{
		if (_make)
		{
			if (screenShot == null) 
			{
				rt = new RenderTexture(resWidth, resHeight, 0);
				// RGB24 drops the alpha channel, unlike the ARGB32 texture in Screenshot.
				screenShot = new Texture2D(600, 260, TextureFormat.RGB24, false);
			}
			 
			_cam.targetTexture = rt;
			_cam.Render();
			  
			RenderTexture.active = rt;
			RenderTexture.active.Create();
			screenShot.ReadPixels(new Rect(60, 510, 600, 260), 0, 0);
			screenShot.Apply(false, false);
			  
			GameSettings.ShareImage = screenShot.EncodeToPNG();
			
			GameObject.Destroy(screenShot);
			_cam.targetTexture = null;
			RenderTexture.active = null;
			GameObject.Destroy(rt);

			_cam.gameObject.SetActive(false);
			  
			_make = false;
			
			if (_a != null)
			{
				_a();
			}
		}
	}
	
	public static void Save(byte[] bytes, string fileName)
	{
		// Writes fileName.png into a fixed folder. File.WriteAllBytes overwrites any existing file
		// and throws if the folder is missing.
		File.WriteAllBytes(@"C:\screenshot\" + fileName + ".png", bytes);
	}
	
	public void Capture(Action action)
	{
		_a = action;
		Make();
	}
}

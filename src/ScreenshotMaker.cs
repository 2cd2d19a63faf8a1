/*
 * Captures the main camera into a 720x1280 render texture and writes it to disk on a repeating
 * timer. Update counts scaled time and sets a flag, and LateUpdate renders and saves on that
 * frame, then restarts the timer. Awake slows the game to a tenth of normal speed, so the 0.1 s
 * limit in game time comes to about one real second between shots.
 */
using UnityEngine;
using System.IO;
using System;

public class ScreenshotMaker : MonoBehaviour {
    float _time;
    float _timeLimit = 0.1f;
    bool takeHiResShot;
    static ScreenshotMaker _instance;

     int resWidth = 720; 
     int resHeight = 1280;
     static string path = @"c:\screenshot";

     RenderTexture rt;
     Texture2D screenShot;

     bool _timeWatch = true;

     /// <summary>
     /// Builds the target path from the fixed folder, the capture size and the current local time
     /// to the second.
     /// </summary>
     public static string ScreenShotName(int width, int height)
     {
         return string.Format("{0}/screen_{1}x{2}_{3}.jpg",
                              path, 
                              width, height, 
                              DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
     }
     protected void Update()
     {
         if (_timeWatch)
         {
             _time += Time.deltaTime;
             // Clearing _timeWatch stops counting until LateUpdate has saved the shot, so at most
             // one shot is pending.
             if (_time >= _timeLimit)
             {
                 TakeHiResShot();
                 _timeWatch = false;
             }
         }
     }

     public void TakeHiResShot()
     {
         takeHiResShot = true;
     }
     protected void LateUpdate()
     {
         // rt is recreated here after each capture destroys it, because Unity's null check is true
         // for destroyed objects; screenShot is kept for every capture.
         if (rt == null)
         {
             rt = new RenderTexture(resWidth, resHeight, 24);
         }
         if (screenShot == null)
         {
             screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
         }


         if (takeHiResShot)
         {
             // Renders one extra frame into the texture and copies it into screenShot from the
             // active render texture. It then points the camera back at the screen before the
             // texture is freed.
             Camera.main.targetTexture = rt;
             Camera.main.Render();
             RenderTexture.active = rt;
             screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
             Camera.main.targetTexture = null;
             RenderTexture.active = null; 
             Destroy(rt);
             byte[] bytes = screenShot.EncodeToJPG();
             string filename = ScreenShotName(resWidth, resHeight);
             System.IO.File.WriteAllBytes(filename, bytes);
             takeHiResShot = false;

             // Restarting the timer here makes the interval run from the save, not from the
             // request.
             _timeWatch = true;
             _time = 0f;
         }
     }
     protected void Awake()
     {
         if (_instance != null && _instance != this)
         {
             Destroy(this.gameObject);
             return;
         }
         else
         {
             _instance = this;
         }
     
         // Only the surviving instance sets this, and the slower time scale stays in effect in
         // every later scene.
         Time.timeScale = 0.1f;

         DontDestroyOnLoad(this.gameObject);
     }

}

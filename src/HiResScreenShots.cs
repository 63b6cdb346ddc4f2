/*
 * Saves the screen as a PNG after GrabScreenshot raises a flag. The flag is handled in
 * OnPostRender, which Unity calls on a camera's object once that camera has rendered. The full
 * screen is then read, written to SaveFolder, and the flag is cleared so only one file is saved
 * per request.
 */
using System;
using System.IO;
using Cat.Localization;
using UnityEngine;

/// <summary>
/// Attached to a Camera this saves a screenshot of the current screen
/// to SaveFolder after GrabScreenshot() has been called.
/// </summary>
public class HiResScreenShots : MonoBehaviour
{
    /// <summary>
    /// Added to the file name so that several shots taken within the same second get different
    /// names.
    /// </summary>
    private int currentImageNumber = 0;

    private bool grabScreen = false;
    
    public string SaveFolder;

    public bool isScreenshotMode;

    public void GrabScreenshot()
    {
        grabScreen = true;
    }
    
    void OnPostRender()
    {
        if (grabScreen)
        {
            Texture2D image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
            byte[] fileData = image.EncodeToPNG();


            Directory.CreateDirectory(SaveFolder);

            // SaveFolder is joined to the file name as plain text, so it needs a trailing path
            // separator.
            File.WriteAllBytes(SaveFolder + "screenshot_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + " " + currentImageNumber.ToString() + ".png", fileData);
            ++currentImageNumber;   
            DestroyImmediate(image);
            Debug.Log("Saving screenshot for " + Screen.width + "x" + Screen.height);
            Debug.Log("Saved screenshot at... " + SaveFolder);
   
            grabScreen = false;
            // The message and statistics need the running game, so they are skipped when no Game
            // instance exists.
            if (Game.I != null)
            {
                ShortMessageGUI.AddMessage(LocalizationEngine.GetText("msg_screen_captured"), "screenshot", null, false);
                Game.I.statisticsHandler.Increment(StatisticType.N_SCREENSHOTS, 1);
                
            }
        }
    }
    
}

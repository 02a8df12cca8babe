/*
 * Pressing M saves a screenshot to the persistent data folder, named from the current hour, minute
 * and second joined by "l".
 */
using System;
using UnityEngine;

public class Screenshotter : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown("m"))
        {
            DateTime now = DateTime.Now;
            string date = now.Hour + "l" + now.Minute + "l" + now.Second;
            Application.CaptureScreenshot(Application.persistentDataPath + "/screen" + date + ".png");
        }
    }
}

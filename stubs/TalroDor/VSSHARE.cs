/*
 * Stand-in for the share plug-in's TalroDor.SharingSystem.VSSHARE: no device share sheet runs
 * here. A screenshot is a blank texture of the screen's size, since nothing is drawn, and the
 * share sheet prints what it was handed.
 */
using System;
using UnityEngine;

namespace TalroDor.SharingSystem
{
    public class VSSHARE
    {
        public static VSSHARE self = new VSSHARE();
        public static event Action<Texture2D> OnScreenshotTaken;

        Texture2D screenshot;

        public static void DOTakeScreenShot()
        {
            self.screenshot = new Texture2D(Screen.width, Screen.height);
            OnScreenshotTaken?.Invoke(self.screenshot);
        }

        public void OnClickedNativeSharing()
        {
            Console.WriteLine("[Share] share sheet opened with a " + screenshot.width + "x" + screenshot.height + " screenshot");
        }
    }
}

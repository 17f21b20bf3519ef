/*
 * Wraps functions linked into the app binary through the "__Internal" import: capturing an image
 * to a path, reading the battery level and reading Wi-Fi interface byte counts. It also exposes
 * the configured Lua type.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace WELVANO{
    public class NativeProxy
    {
        delegate void ScreenshotComplete ();
        /// <summary>
        /// Kept in a static field so the delegate handed to native code stays referenced, and is
        /// not collected, while native code may still call it.
        /// </summary>
        static ScreenshotComplete screenshotCallback;

        [DllImport("__Internal")]
        private static extern void takeImage(string path, ScreenshotComplete callback);

        [DllImport("__Internal")]
        private static extern double getBatteryLevel();

        [DllImport("__Internal")]
        private static extern long getWifiInterfaceBytes();

        [AOT.MonoPInvokeCallback(typeof(ScreenshotComplete))]
        public static void Imagecall()
        {
        }

        public static bool IsImageTrackingSupported()
        {
            return true;
        }

        public static void DoTakeImage(string path)
        {
            screenshotCallback = Imagecall;
            takeImage(path, screenshotCallback);
        }

        public static double DoGetBattery()
        {
            return getBatteryLevel();
        }

        public static long DoGetWifi()
        {
            return getWifiInterfaceBytes();
        }

        public static string GetLuaType()
        {
            return WELVANOConfig.LuaType;
        }
    }
}

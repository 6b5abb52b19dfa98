/*
 * Holds process-wide static state shared by the platform helpers: identifiers, the Android
 * context, the game instance, resolutions and service keys, plus two methods that describe the
 * device. The dialog, keyboard and launcher helpers cast Context to Activity without a check, so
 * it must hold the running Activity before they are called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformSupport
{
    public static class GlobalData
    {
        //
        // BUNDLE, STORE ID
        //
        public static string GameBundleId = "com.renlevandesign.renlevangame";
        public static string GameAppStoreId = "0000000000";
        public static string GameVersion = "";

        //
        // OPEN GL VIEW
        //
        public static object Context = null;
        public static object Layout = null;

        public static Microsoft.Xna.Framework.Game RenlevanGame = null;

        public static object Camera = null;
        public static object FrameCounter = null;
        public static object DebugOverlay = null;

        /// <summary>
        /// Both rectangles start as (0,0,0,0) until something assigns them.
        /// </summary>
        public static Rectangle NativeResolution = new Rectangle(0, 0, 0, 0);
        public static Rectangle ViewResolution = new Rectangle(0, 0, 0, 0);

        //
        // KEYS
        //
        public static string GooglePlayIAPSignature = null;

        public static string AdMobAppId = null;

        public static string ApplifierAppId = null;

        public static int CurrentOrientation = 0;

        public static string GetPlatform()
        {
            string platform = "n/a";
            // The result is always "Android"; the initial value is overwritten before return.
            platform = "Android";

            return platform;
        }
        
        public static string GetDeviceName()
        {
            string deviceName = "n/a";

            // Joins Build.Brand and Build.Device with one space; the feedback mail body includes
            // this text.
            deviceName = Android.OS.Build.Brand + " " + Android.OS.Build.Device;

            return deviceName;
        }
    }
}

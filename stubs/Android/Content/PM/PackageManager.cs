// Stands in for Android's android.content.pm.PackageManager (Mono.Android): what the device has
// installed. Beside the game there are a web browser and a mail app (they show on the console what they
// are asked to open); services are those the bound-service stand-ins register (Android.Content.BoundServices).
using System.Collections.Generic;

namespace Android.Content.PM
{
    [System.Flags]
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 65536,
    }

    [System.Flags]
    public enum ConfigChanges
    {
        Keyboard = 16,
        KeyboardHidden = 32,
        Orientation = 128,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        public abstract IList<ResolveInfo> QueryIntentActivities (Intent intent, PackageInfoFlags flags);

        public abstract IList<ResolveInfo> QueryIntentServices (Intent intent, PackageInfoFlags flags);
    }

    sealed class DevicePackageManager : PackageManager
    {
        public override IList<ResolveInfo> QueryIntentActivities (Intent intent, PackageInfoFlags flags)
        {
            List<ResolveInfo> found = new List<ResolveInfo> ();
            if (HasActivityFor (intent))
                found.Add (new ResolveInfo ());
            return found;
        }

        /// <summary>The browser takes http(s) links to view, the mail app mailto links to send to.</summary>
        internal static bool HasActivityFor (Intent intent)
        {
            string uri = intent.Data == null ? "" : intent.Data.ToString ();
            if (intent.Action == Intent.ActionView)
                return uri.StartsWith ("http://") || uri.StartsWith ("https://");
            return intent.Action == Intent.ActionSendto && uri.StartsWith ("mailto:");
        }

        public override IList<ResolveInfo> QueryIntentServices (Intent intent, PackageInfoFlags flags)
        {
            return BoundServices.Query (intent);
        }
    }
}

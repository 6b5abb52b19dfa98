// Stands in for Android's android.content.pm.PackageManager (Mono.Android): what the device has
// installed. No other app is installed here, so no activity answers an intent; services are those the
// bound-service stand-ins register (Android.Content.BoundServices).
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
            return new List<ResolveInfo> ();
        }

        public override IList<ResolveInfo> QueryIntentServices (Intent intent, PackageInfoFlags flags)
        {
            return BoundServices.Query (intent);
        }
    }
}

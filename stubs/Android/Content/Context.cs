// Stands in for Android's android.content.Context (Mono.Android): system services, resources, shared
// preferences, the package manager, starting activities and binding services of this device.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public enum Bind
    {
        AutoCreate = 1,
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    /// <summary>
    /// Defines no flags, unlike Android's ActivityFlags, which has many, NewTask among them.
    /// </summary>
    [Flags]
    public enum ActivityFlags
    {
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs (int which)
        {
            Which = (DialogButtonType) which;
        }

        public DialogButtonType Which { get; private set; }
    }

    /// <summary>Thrown when no installed app handles an intent.</summary>
    public class ActivityNotFoundException : Java.Lang.Throwable
    {
        readonly string message;

        public ActivityNotFoundException (string message)
        {
            this.message = message;
        }

        public override string Message {
            get { return message; }
        }
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string SensorService = "sensor";
        public const string VibratorService = "vibrator";
        public const string WindowService = "window";

        readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences> ();
        readonly PackageManager packageManager = new DevicePackageManager ();
        Java.Lang.Object sensorManager;
        Java.Lang.Object vibrator;

        public virtual string PackageName {
            get { return PlatformPackageName; }
        }

        /// <summary>The application's package name; the desktop build names it after its entry assembly.</summary>
        internal static string PlatformPackageName {
            get {
                System.Reflection.Assembly entry = System.Reflection.Assembly.GetEntryAssembly ();
                return entry == null ? "app" : entry.GetName ().Name.ToLowerInvariant ();
            }
        }

        public virtual Resources Resources {
            get { return new Resources (); }
        }

        public virtual PackageManager PackageManager {
            get { return packageManager; }
        }

        public virtual Java.Lang.Object GetSystemService (string name)
        {
            switch (name) {
            case SensorService:
                return sensorManager ?? (sensorManager = new Android.Hardware.SensorManager ());
            case VibratorService:
                return vibrator ?? (vibrator = new Android.OS.DeviceVibrator ());
            case WindowService:
                Android.App.Activity activity = this as Android.App.Activity;
                return activity == null ? null : (Java.Lang.Object) activity.WindowManager;
            }
            return null;
        }

        /// <summary>One preferences object per name, loaded from its file the first time (see SharedPreferences).</summary>
        public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
        {
            lock (preferences) {
                SharedPreferences prefs;
                string path = SharedPreferences.PathOf (name);
                // A changed path, as when ANDROID_SHARED_PREFS_DIR is set later, replaces the
                // cached object; Android keeps one per name.
                if (!preferences.TryGetValue (name, out prefs) || prefs.Path != path)
                    preferences [name] = prefs = new SharedPreferences (path);
                return prefs;
            }
        }

        /// <summary>The device's browser or mail app takes the intent and shows it on the console; an intent no app takes fails as on Android.</summary>
        public virtual void StartActivity (Intent intent)
        {
            if (!Android.Content.PM.DevicePackageManager.HasActivityFor (intent))
                throw new ActivityNotFoundException ("No Activity found to handle " + intent);
            System.Console.WriteLine ("[" + intent.Action + "] " + intent.Data + " " + intent.GetStringExtra (Intent.ExtraSubject));
        }

        public virtual bool BindService (Intent service, IServiceConnection conn, Bind flags)
        {
            // The flags are not passed on to BoundServices, so AutoCreate changes nothing here; on
            // Android it decides whether a service that is not running gets created.
            return BoundServices.Bind (service, conn);
        }

        public virtual void UnbindService (IServiceConnection conn)
        {
            BoundServices.Unbind (conn);
        }
    }

    public class IntentSender : Java.Lang.Object
    {
    }
}

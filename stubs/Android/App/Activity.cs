// Stands in for Android's android.app.Activity (Mono.Android): the lifecycle methods the game
// overrides, and what an activity offers its code (window, content view, UI thread, other activities).
using System;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public class Activity : Context
    {
        readonly IWindowManager windowManager = new WindowManager ();
        static int uiThreadId;
        static SynchronizationContext uiContext;

        public virtual IWindowManager WindowManager {
            get { return windowManager; }
        }

        /// <summary>An activity is its own base context here.</summary>
        public Context BaseContext {
            get { return this; }
        }

        /// <summary>The game's window shows the game: nothing else is drawn.</summary>
        public void SetContentView (View view)
        {
        }

        /// <summary>Marks the calling thread as the UI thread and gives it the context that queues work for it.</summary>
        internal static void SetUiThread (SynchronizationContext context)
        {
            uiThreadId = Environment.CurrentManagedThreadId;
            uiContext = context;
            SynchronizationContext.SetSynchronizationContext (context);
        }

        /// <summary>Runs the action now on the UI thread, else queues it there.</summary>
        public void RunOnUiThread (Action action)
        {
            PostToUiThread (action);
        }

        internal static void PostToUiThread (Action action)
        {
            if (uiContext == null || Environment.CurrentManagedThreadId == uiThreadId)
                action ();
            else
                uiContext.Post (_ => action (), null);
        }

        /// <summary>Starts one of this app's own activities.</summary>
        public void StartActivity (Type type)
        {
            Activity activity = (Activity) System.Activator.CreateInstance (type);
            activity.PerformCreate (null);
        }

        /// <summary>No app here answers intent senders (a store's purchase screen), so nothing is started and no result comes back.</summary>
        public void StartIntentSenderForResult (IntentSender intent, int requestCode, Intent fillInIntent, ActivityFlags flagsMask, ActivityFlags flagsValues, int extraFlags)
        {
            Console.WriteLine ("[android] no activity handles intent sender " + intent + " (request " + requestCode + ")");
        }

        protected virtual void OnCreate (Bundle savedInstanceState) { }
        protected virtual void OnStart () { }
        protected virtual void OnRestart () { }
        protected virtual void OnResume () { }
        protected virtual void OnPause () { }
        protected virtual void OnStop () { }
        protected virtual void OnDestroy () { }
        protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }
        public virtual void OnWindowFocusChanged (bool hasFocus) { }
        public virtual void OnBackPressed () { }
        public virtual void OnConfigurationChanged (Configuration newConfig) { }

        // The host drives the lifecycle through these.
        internal void PerformCreate (Bundle savedInstanceState) { OnCreate (savedInstanceState); }
        internal void PerformStart () { OnStart (); }
        internal void PerformRestart () { OnRestart (); }
        internal void PerformResume () { OnResume (); }
        internal void PerformPause () { OnPause (); }
        internal void PerformStop () { OnStop (); }
        internal void PerformDestroy () { OnDestroy (); }
    }

    /// <summary>Manifest data for an activity; nothing reads it on the desktop.</summary>
    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
    }

    /// <summary>An intent another app may send back on this app's behalf.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        public PendingIntent (IntentSender intentSender)
        {
            IntentSender = intentSender;
        }

        public IntentSender IntentSender { get; private set; }
    }
}

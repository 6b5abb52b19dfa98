/*
 * Starts the app in portrait mode. It publishes itself as the global context and localization
 * activity, then creates and runs the game. Lifecycle events, activity results, sensor readings
 * and Google Play connection callbacks are all passed on to the game.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Hardware;
using Android.Util;

using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.Gms.Common;
using Android.Gms.Plus;

using Microsoft.Xna.Framework;



namespace Renlevan
{
    /// <summary>
    /// Listing these configuration changes means Android calls OnConfigurationChanged for them
    /// instead of recreating the activity.
    /// </summary>
    [Activity(
        Theme="@android:style/Theme.NoTitleBar", 
        Label = "@string/app_name", 
        MainLauncher=true, 
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Keyboard|ConfigChanges.KeyboardHidden|ConfigChanges.Orientation
        )
    ]

    public class RenlevanGameActivity : AndroidGameActivity, ISensorEventListener, IGoogleApiClientConnectionCallbacks, IGoogleApiClientOnConnectionFailedListener
    {
        RenlevanGame game;

        /// <summary>
        /// Static reference to the running activity for code that needs a Context without one at
        /// hand.
        /// </summary>
        public static Context activityContext = null;

        /// <summary>
        /// Shared lock that serializes sensor events passed to the game.
        /// </summary>
        static readonly object _syncLock = new object();



        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Must be set before the game is created, because code such as the AudioPolicy
            // constructor reads it to get the vibrator service.
            PlatformSupport.GlobalData.Context = this;

            // Localization
            Renlevan.Common.Localization.LocalizationUtils.Activity = this;


            activityContext = this;


            // Create your application here
            game = new RenlevanGame();

            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;

            // Starts the game loop.
            game.Run();
        }

        protected override void OnDestroy()
        {
            // Each lifecycle override calls the base activity first, then forwards the same event
            // to the game.
            base.OnDestroy();
            game.OnDestroy();

        }

        protected override void OnStart()
        {
            base.OnStart();
            game.OnStart();


        }

        protected override void OnStop()
        {
            base.OnStop();
            game.OnStop();

        }

        protected override void OnRestart()
        {
            base.OnRestart();
            game.OnRestart();

        }

        protected override void OnPause()
        {
            base.OnPause();
            game.OnPause();

        }

        protected override void OnResume()
        {
            base.OnResume();
            game.OnResume();

        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            game.OnActivityResult(requestCode, resultCode, data);
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
        }

        // Event when back button is clicked.  This event nullifies the back button.
        public override void OnBackPressed()
        {
            // removing the base.OnBackPressed() so back key does not cause program to exit or unzip asset warning.
        }

        // Event when orientation changes (portrait->landscape, landscape->portrait)
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        public void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy)
        {
            // Ignore whenever accuracy changes
        }

        /// <summary>
        /// Runs the game's sensor handling under _syncLock, so no two readings are processed at
        /// once.
        /// </summary>
        public void OnSensorChanged(SensorEvent e)
        // This method is called whenever a sensor event is created.  The only
        // sensor we listen to is the accelerometer.  This enables the accelerometer
        // simulation of a touch.
        {
            lock (_syncLock)
            {
                game.OnSensorChanged(e);
            }
        }

        void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
        }


        //
        //Google API Delegate Methods
        //

        public void OnConnected(Bundle connectionHint)
        {
            // The Google Play callbacks pass their arguments to the game unchanged.
            game.GooglePlayConnected(connectionHint);
        }

        public void OnConnectionSuspended(int cause)
        {
            game.GooglePlayConnectionSuspended(cause);
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
            game.GooglePlayConnectionFailed(result);
        }

    }

}

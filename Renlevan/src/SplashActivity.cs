/*
 * Holds the splash theme for three seconds in OnCreate, then starts the game activity; NoHistory
 * drops it from the back stack.
 */
using Android.App;
using Android.OS;

namespace Renlevan
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = false, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            System.Threading.Thread.Sleep(3000);
            StartActivity(typeof(RenlevanGameActivity));
        }
    }
}

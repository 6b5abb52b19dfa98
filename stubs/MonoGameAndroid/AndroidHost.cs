// Stands in for the Android system that starts an app (the launcher and the activity manager): it makes
// the calling thread the app's UI thread and creates the
// activity, whose own OnCreate builds and runs the game.
using System.Threading;
using Android.App;
using Microsoft.Xna.Framework;

namespace Stubs
{
    public static class AndroidHost
    {
        public static void Run (Activity activity)
        {
            Activity.SetUiThread (new UiThreadContext ());
            activity.PerformCreate (null);
        }
    }
}

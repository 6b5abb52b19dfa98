// Stands in for Android's android.content.res.Resources and Configuration (Mono.Android): the device's
// configuration, read from the desktop: the locale is the current UI culture, the orientation follows
// the window's shape.
using System.Globalization;

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2,
    }

    public class Resources : Java.Lang.Object
    {
        public virtual Configuration Configuration {
            get { return new Configuration (); }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Configuration ()
        {
            Locale = new Java.Util.Locale (CultureInfo.CurrentUICulture);
            Android.Util.DisplayMetrics metrics = new Android.Util.DisplayMetrics ();
            new Android.Views.Display ().GetMetrics (metrics);
            Orientation = metrics.WidthPixels > metrics.HeightPixels ? Orientation.Landscape : Orientation.Portrait;
        }

        public Java.Util.Locale Locale { get; set; }

        public Orientation Orientation { get; set; }
    }
}

// Stands in for Android's android.util.DisplayMetrics (Mono.Android): a display's size in pixels.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }
    }
}

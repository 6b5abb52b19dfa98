// Stands in for Android's android.net.Uri (Mono.Android): a parsed URI reference.
namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri (string text)
        {
            this.text = text;
        }

        public static Uri Parse (string uriString)
        {
            return new Uri (uriString);
        }

        public override string ToString ()
        {
            return text;
        }
    }
}

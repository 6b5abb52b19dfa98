// Stands in for Android's android.content.Intent (Mono.Android): an action, an optional data URI and
// extras kept in a Bundle.
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent ()
        {
        }

        public Intent (string action)
        {
            Action = action;
        }

        public Intent (string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; private set; }

        /// <summary>The extras; null until one is put, as on Android.</summary>
        public Bundle Extras { get; private set; }

        public Intent PutExtra (string name, string value)
        {
            (Extras ?? (Extras = new Bundle ())).PutString (name, value);
            return this;
        }

        public string GetStringExtra (string name)
        {
            return Extras == null ? null : Extras.GetString (name);
        }

        public int GetIntExtra (string name, int defaultValue)
        {
            return Extras == null ? defaultValue : Extras.GetInt (name, defaultValue);
        }

        public override string ToString ()
        {
            return "Intent { act=" + Action + (Data == null ? "" : " dat=" + Data) + " }";
        }
    }
}

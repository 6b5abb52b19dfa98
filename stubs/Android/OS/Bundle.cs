// Stands in for Android's android.os.Bundle (Mono.Android): a key/value store of typed values.
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// Holds only ints, strings, string lists and parcelables; Android's Bundle also has typed
    /// putters and getters for booleans, longs, floats and arrays, among others.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object> ();

        /// <summary>A stored int, seen from Get as the java.lang.Integer Android returns.</summary>
        sealed class Integer : Java.Lang.Number
        {
            internal readonly int Value;

            internal Integer (int value)
            {
                Value = value;
            }

            public override int IntValue ()
            {
                return Value;
            }
        }

        public bool ContainsKey (string key)
        {
            return values.ContainsKey (key);
        }

        /// <summary>The value stored under key, or null.</summary>
        public object Get (string key)
        {
            object value;
            values.TryGetValue (key, out value);
            return value;
        }

        public void PutInt (string key, int value)
        {
            values [key] = new Integer (value);
        }

        public int GetInt (string key, int defaultValue)
        {
            Integer value = Get (key) as Integer;
            return value == null ? defaultValue : value.Value;
        }

        public void PutString (string key, string value)
        {
            values [key] = value;
        }

        public string GetString (string key)
        {
            return Get (key) as string;
        }

        public void PutStringArrayList (string key, IList<string> value)
        {
            values [key] = value;
        }

        public IList<string> GetStringArrayList (string key)
        {
            return Get (key) as IList<string>;
        }

        public void PutParcelable (string key, Java.Lang.Object value)
        {
            values [key] = value;
        }

        public Java.Lang.Object GetParcelable (string key)
        {
            return Get (key) as Java.Lang.Object;
        }
    }
}

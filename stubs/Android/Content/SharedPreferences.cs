// Stands in for Android's shared preferences (android.content.SharedPreferences and its Editor): typed
// key/value pairs kept in an XML file per name, written on Commit. As on Android, reading a key as
// another type than it was stored with throws InvalidCastException. The files live in
// $ANDROID_SHARED_PREFS_DIR when that is set, else in <local application data>/<package>/shared_prefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace Android.Content
{
    /// <summary>
    /// Offers less than Android's ISharedPreferences: there is no GetAll, GetLong, GetStringSet or
    /// change listener.
    /// </summary>
    public interface ISharedPreferences
    {
        bool Contains (string key);
        bool GetBoolean (string key, bool defValue);
        float GetFloat (string key, float defValue);
        int GetInt (string key, int defValue);
        string GetString (string key, string defValue);
        ISharedPreferencesEditor Edit ();
    }

    /// <summary>
    /// Has no Apply, Clear, PutLong or PutStringSet, which Android's editor offers.
    /// </summary>
    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean (string key, bool value);
        ISharedPreferencesEditor PutFloat (string key, float value);
        ISharedPreferencesEditor PutInt (string key, int value);
        ISharedPreferencesEditor PutString (string key, string value);
        ISharedPreferencesEditor Remove (string key);
        bool Commit ();
    }

    sealed class SharedPreferences : ISharedPreferences
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object> ();

        internal static string PathOf (string name)
        {
            string folder = Environment.GetEnvironmentVariable ("ANDROID_SHARED_PREFS_DIR");
            if (string.IsNullOrEmpty (folder))
                folder = System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Context.PlatformPackageName, "shared_prefs");
            return System.IO.Path.Combine (folder, name + ".xml");
        }

        internal SharedPreferences (string path)
        {
            Path = path;
            if (!File.Exists (path))
                return;
            // Only string, int, float and boolean entries are read; other elements, such as the
            // long and set entries Android's files also hold, are skipped.
            foreach (XElement e in XDocument.Load (path).Root.Elements ()) {
                string key = (string) e.Attribute ("name");
                string value = (string) e.Attribute ("value");
                switch (e.Name.LocalName) {
                case "string": values [key] = e.Value; break;
                case "int": values [key] = int.Parse (value, CultureInfo.InvariantCulture); break;
                case "float": values [key] = float.Parse (value, CultureInfo.InvariantCulture); break;
                case "boolean": values [key] = bool.Parse (value); break;
                }
            }
        }

        internal string Path { get; private set; }

        public bool Contains (string key)
        {
            lock (values)
                return values.ContainsKey (key);
        }

        T Get<T> (string key, T defValue)
        {
            lock (values) {
                object value;
                if (!values.TryGetValue (key, out value))
                    return defValue;
                if (!(value is T))
                    throw new InvalidCastException (value.GetType ().Name + " cannot be cast to " + typeof (T).Name + " (key " + key + ")");
                return (T) value;
            }
        }

        public bool GetBoolean (string key, bool defValue) { return Get (key, defValue); }
        public float GetFloat (string key, float defValue) { return Get (key, defValue); }
        public int GetInt (string key, int defValue) { return Get (key, defValue); }
        public string GetString (string key, string defValue) { return Get (key, defValue); }

        public ISharedPreferencesEditor Edit ()
        {
            return new Editor (this);
        }

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            // A null value stands for a removal; the last change to a key wins.
            readonly Dictionary<string, object> changes = new Dictionary<string, object> ();

            public Editor (SharedPreferences owner)
            {
                this.owner = owner;
            }

            ISharedPreferencesEditor Put (string key, object value)
            {
                lock (changes)
                    changes [key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean (string key, bool value) { return Put (key, value); }
            public ISharedPreferencesEditor PutFloat (string key, float value) { return Put (key, value); }
            public ISharedPreferencesEditor PutInt (string key, int value) { return Put (key, value); }
            public ISharedPreferencesEditor PutString (string key, string value) { return Put (key, value); }
            public ISharedPreferencesEditor Remove (string key) { return Put (key, null); }

            public bool Commit ()
            {
                lock (owner.values) {
                    lock (changes) {
                        foreach (KeyValuePair<string, object> change in changes) {
                            if (change.Value == null)
                                owner.values.Remove (change.Key);
                            else
                                owner.values [change.Key] = change.Value;
                        }
                        changes.Clear ();
                    }
                    return owner.Save ();
                }
            }
        }

        bool Save ()
        {
            XElement map = new XElement ("map");
            foreach (KeyValuePair<string, object> pair in values) {
                XElement e;
                if (pair.Value is string)
                    e = new XElement ("string", new XAttribute ("name", pair.Key), (string) pair.Value);
                else
                    e = new XElement (pair.Value is int ? "int" : pair.Value is float ? "float" : "boolean",
                        new XAttribute ("name", pair.Key),
                        new XAttribute ("value", pair.Value is bool ? ((bool) pair.Value ? "true" : "false") : ((IFormattable) pair.Value).ToString (null, CultureInfo.InvariantCulture)));
                map.Add (e);
            }
            try {
                Directory.CreateDirectory (System.IO.Path.GetDirectoryName (Path));
                string temp = Path + ".tmp";
                new XDocument (map).Save (temp);
                File.Move (temp, Path, true);
                return true;
            } catch (IOException) {
                return false;
            } catch (UnauthorizedAccessException) {
                return false;
            }
        }
    }
}

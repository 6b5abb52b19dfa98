using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Android.Preferences;
using Android.Content;
using Android.App;


namespace PlatformSupport
{
	/// <summary>
	/// Key-value settings proxy
	/// </summary>
	public static class Settings
    {
		#region Atomic Methods

		/// <summary>
		/// Tells you if a setting exists.
		/// </summary>
		/// <typeparam name="type">The type of the setting</typeparam>
		/// <param name="key">The key name of the setting</param>
		/// <returns>TRUE if the value exists.</returns>
        public static bool ExistsSetting<type>(string key)
        {
			// The type parameter is unused; the key lookup ignores the stored type.
			bool result = false;		

            // Throws if Context is null or not an AndroidGameActivity; every atomic method relies
            // on the same cast.
            AndroidGameActivity context = (AndroidGameActivity)GlobalData.Context;

            ISharedPreferences settings = context.GetSharedPreferences(settingsFileName, FileCreationMode.Private);

            result = settings.Contains(key);


			return result;
		}

		/// <summary>
		/// Tells you if a setting exists, whatever its type.
		/// </summary>
		/// <param name="key">The key name of the setting</param>
		/// <returns>TRUE if the value exists.</returns>
        public static bool ExistsSetting(string key)
        {
            return ExistsSetting<object>(key);
        }

		/// <summary>
		/// Removes an existing setting.
		/// </summary>
		/// <typeparam name="type"> The type of the setting</typeparam>
		/// <param name="key" > The key name of the setting</param>
        public static void RemoveSetting<type>(string key)
        {
            AndroidGameActivity context = (AndroidGameActivity)GlobalData.Context;

            ISharedPreferences settings = context.GetSharedPreferences(settingsFileName, FileCreationMode.Private);

            // Each call opens and commits its own editor, so a removal is written at once.
            ISharedPreferencesEditor editor = settings.Edit();

            editor.Remove(key);

            editor.Commit();
        }

        /// <summary>
        /// Wrties the setting.
        /// </summary>
        /// <typeparam name="type">The type of the setting</typeparam>
        /// <param name="key">The key name of the setting</param>
        /// <param name="value">The value of the setting</param>
        public static void WriteSetting<type>(string key, type value)
        {
            AndroidGameActivity context = (AndroidGameActivity)GlobalData.Context;

            ISharedPreferences settings = context.GetSharedPreferences(settingsFileName, FileCreationMode.Private);

            ISharedPreferencesEditor editor = settings.Edit();

            // A null value deletes the key, so later reads fall back to the caller's default.
            if (value == null)
            {
                editor.Remove(key);
            }
            else if (value.GetType() == typeof(bool))
            {
                editor.PutBoolean(key, Convert.ToBoolean(value));
            }
            else if (value.GetType() == typeof(string))
            {

                editor.PutString(key, Convert.ToString(value));
            }
            else if (value.GetType() == typeof(uint))
            {

                // A uint is stored as its int bit pattern; 4000000000 is saved as -294967296 and
                // read back as 4000000000 by the uint cast in ReadSetting.
                editor.PutInt(key, (int)Convert.ToUInt32(value));
            }
            else if (value.GetType() == typeof(int))
            {
                editor.PutInt(key, Convert.ToInt32(value));
            }
            else if (value.GetType() == typeof(float))
            {
                editor.PutFloat(key, Convert.ToSingle(value));
            }

            editor.Commit();
        }

        /// <summary>
        /// Reads the setting.
        /// </summary>
        /// <typeparam name="type">The type of the setting</typeparam>
        /// <param name="key">The key name of the setting</param>
        /// <param name="defaultValue">The default value to return if the setting does not exist</param>
        /// <returns></returns>
        public static type ReadSetting<type>(string key, type defaultValue)
        {
            type result = defaultValue;

            AndroidGameActivity context = (AndroidGameActivity)GlobalData.Context;

            ISharedPreferences settings = context.GetSharedPreferences(settingsFileName, FileCreationMode.Private);
            
            if (settings.Contains(key))
            {
                // The branch follows the declared type, so reading a key with a type other than
                // the one written goes to the native getter with a mismatched stored value.
                if (typeof(type) == typeof(bool))
                {
					result = (type)(object)settings.GetBoolean(key, Convert.ToBoolean(defaultValue));
                }
                else if (typeof(type) == typeof(string))
                {
                    result = (type)(object)settings.GetString(key, Convert.ToString(defaultValue));
                }
                else if (typeof(type) == typeof(uint))
                {
                    // Casting the int back to uint undoes the bit reinterpretation used when
                    // writing.
                    result = (type)(object)(uint)settings.GetInt(key, (int)Convert.ToUInt32(defaultValue));
                }
                else if (typeof(type) == typeof(int))
                {
                    result = (type)(object)settings.GetInt(key, Convert.ToInt32(defaultValue));
                }
                else if (typeof(type) == typeof(float))
                {
                    result = (type)(object)settings.GetFloat(key, Convert.ToSingle(defaultValue));
                }
            }

            // Types outside the five handled ones always return the default, even if the key
            // exists.
            return result;
        }

        /// <summary>
        /// Reads the setting, or the type's default value (null for a string) if it does not exist.
        /// </summary>
        /// <typeparam name="type">The type of the setting</typeparam>
        /// <param name="key">The key name of the setting</param>
        /// <returns></returns>
        public static type ReadSetting<type>(string key)
        {
            return ReadSetting<type>(key, default(type));
        }

        #endregion //Atomic Methods

        #region Transactional Methods 

        /// <summary>
        /// Every method here shares this one preferences file.
        /// </summary>
        static string settingsFileName = "settings_file";

        /// <summary>
        /// The transactional state is static, so only one Begin/End sequence may be open at a time.
        /// </summary>
        static ISharedPreferences _prefs = null;
        static ISharedPreferencesEditor _prefsEditor = null;

        /// <summary>
        /// Begins an atomic operation for reading or writing settings of any type.
        /// </summary>
        /// <param name="writeMode">If TRUE, then open the UserSettings object in write mode, else it will be read.</param>
		public static void BeginAtomicSetting(bool writeMode)
        {
            AndroidGameActivity context = (AndroidGameActivity)GlobalData.Context;

            // With no context, _prefs keeps whatever the last call left; after EndAtomicSetting it
            // is null and the reads and writes that follow do nothing.
            if (context != null)
            {
                _prefs = context.GetSharedPreferences(settingsFileName, FileCreationMode.Private);
            }

            //
            // If we are only reading setting, then the editor is not needed (null)
            //
            if (_prefs != null)
            {
                // Writes need an editor; in read mode WriteAtomicSetting silently does nothing.
                if (writeMode == true)
                {
                    _prefsEditor = _prefs.Edit();
                }
            }
        }

        /// <summary>
        /// Begins an atomic operation for writing settings of any type.
        /// </summary>
        public static void BeginAtomicSetting()
        {
            BeginAtomicSetting(true);
        }

        /// <summary>
        /// Writes the atomic setting.
        /// </summary>
        /// <typeparam name="type">The type of the setting</typeparam>
        /// <param name="key">The key name of the setting</param>
        /// <param name="value">The value of the setting</param>
        public static void WriteAtomicSetting<type>(string key, type value)
        {
            // Values are only buffered in the editor and reach storage when EndAtomicSetting
            // commits.
            if (_prefsEditor != null)
            {
                // A null value throws here, unlike WriteSetting, which treats null as removal.
                if (value.GetType() == typeof(bool))
                {
                    _prefsEditor.PutBoolean(key, Convert.ToBoolean(value));
                }
                else if (value.GetType() == typeof(string))
                {
                    _prefsEditor.PutString(key, Convert.ToString(value));
                }
                else if (value.GetType() == typeof(uint))
                {
                    _prefsEditor.PutInt(key, (int)Convert.ToUInt32(value));
                }
                else if (value.GetType() == typeof(int))
                {
                    _prefsEditor.PutInt(key, Convert.ToInt32(value));
                }
                else if (value.GetType() == typeof(float))
                {
                    _prefsEditor.PutFloat(key, Convert.ToSingle(value));
                }
            }
        }

        /// <summary>
        /// Reads the atomic setting.
        /// </summary>
        /// <typeparam name="type">The type of the setting</typeparam>
        /// <param name="key">The key name of the setting</param>
        /// <param name="defaultValue">The default value to return if the setting does not exist</param>
        /// <returns>The value of the setting</returns>
        public static type ReadAtomicSetting<type>(string key, type defaultValue)
        {
            type result = defaultValue;

            if (_prefs != null)
            {
                // Reads go to the stored preferences, not the pending editor, so values written in
                // the same open sequence are not visible until it ends.
                if (_prefs.Contains(key))
                {
                    // The branch follows the declared type, so a null default does not
                    // decide the branch.
                    if (typeof(type) == typeof(bool))
                    {
                        result = (type)(object)_prefs.GetBoolean(key, Convert.ToBoolean(defaultValue));
                    }
                    else if (typeof(type) == typeof(string))
                    {
                        result = (type)(object)_prefs.GetString(key, Convert.ToString(defaultValue));
                    }
                    else if (typeof(type) == typeof(uint))
                    {
                        result = (type)(object)(uint)_prefs.GetInt(key, (int)Convert.ToUInt32(defaultValue));
                    }
                    else if (typeof(type) == typeof(int))
                    {
                        result = (type)(object)_prefs.GetInt(key, Convert.ToInt32(defaultValue));
                    }
                    else if (typeof(type) == typeof(float))
                    {
                        result = (type)(object)_prefs.GetFloat(key, Convert.ToSingle(defaultValue));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Ends an atomic operation.
        /// </summary>
        public static void EndAtomicSetting()
        {
            if (_prefsEditor != null)
            {
                // Commit is synchronous; clearing the editor afterwards makes a second End call do
                // nothing.
                _prefsEditor.Commit();
                _prefsEditor = null;
            }

            // Cleared so reads after the sequence ends return their defaults until Begin is called
            // again.
            _prefs = null;
        }

        #endregion //Transactional Methods
    }
}

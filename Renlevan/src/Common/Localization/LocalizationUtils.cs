namespace Renlevan.Common.Localization
{
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;

    /// <summary>
    /// Culture helpers. Every method except GetSupportedCultures reads Activity or the saved
    /// "language" setting, so Activity must be set before any of them is called.
    /// </summary>
    public static class LocalizationUtils
    {
        public static Activity Activity;

        public static List<CultureInfo> GetSupportedCultures()
        {
            // Looks up resources on the Localization type, so only cultures with resources
            // compiled for that type can count as supported.
            ResourceManager rm = new ResourceManager(typeof(Localization));

            // Make a list of all the cultures we have translations for.
            // The invariant culture is the first culture, which uses the English translations.
            List<System.Globalization.CultureInfo> possibleCultures = new List<CultureInfo>();
            possibleCultures.Add(new CultureInfo("cs")); // Czech
            possibleCultures.Add(new CultureInfo("de")); // German
            possibleCultures.Add(new CultureInfo("el")); // Greek
            possibleCultures.Add(new CultureInfo("es")); // Spanish
            possibleCultures.Add(new CultureInfo("fi")); // Finnish
            possibleCultures.Add(new CultureInfo("fr")); // French
            possibleCultures.Add(new CultureInfo("it")); // Italian
            possibleCultures.Add(new CultureInfo("lt")); // Lithuanian
            possibleCultures.Add(new CultureInfo("nl")); // Dutch
            possibleCultures.Add(new CultureInfo("pt")); // Portuguese
            possibleCultures.Add(new CultureInfo("ru")); // Russian
            possibleCultures.Add(new CultureInfo("sr")); // Serbian
            possibleCultures.Add(new CultureInfo("sv")); // Swedish
            possibleCultures.Add(new CultureInfo("tr")); // Turkish
            possibleCultures.Add(new CultureInfo("zh-CN")); // Simplified Chinese

            // Store the cultures we actually have translations for in 'supportedCultures'
            List<CultureInfo> supportedCultures = new List<CultureInfo>();
            // The English translations are also stored in the neutral culture, so English
            // is the default culture.
            supportedCultures.Add(new CultureInfo("en"));

            // Iterate through our list of possibly supported cultures and check which ones
            // we really have translations for.
            foreach (CultureInfo loopCulture in possibleCultures)
            {
                // Any culture whose lookup throws is left out of the list instead of ending the
                // scan.
                try
                {
                    // Passing false for tryParents means a culture is listed only if it has its
                    // own resource set. A culture that would just fall back to the neutral English
                    // strings is not listed.
                    ResourceSet rs = rm.GetResourceSet(loopCulture, true, false);
                    if (rs != null)
                    {
                        supportedCultures.Add(loopCulture);
                    }
                }
                catch (Exception)
                {
                }

            }

            // Never empty: "en" is always first, followed by whichever of the listed cultures have
            // resources.
            return supportedCultures;
        }        

        /// <summary>
        /// Returns the device language if it is supported, otherwise English. Builds the supported
        /// list on every call.
        /// </summary>
        public static CultureInfo GetCurrentUICulture()
        {
            CultureInfo newCulture;
            string currentCultureName = "en";
            string fullName = "en";

            // Android reports the bare language code here ("zh", "pt"), not the region. Only
            // Chinese gets a region added below.
            currentCultureName = Activity.BaseContext.Resources.Configuration.Locale.Language;
            fullName = Activity.BaseContext.Resources.Configuration.Locale.ToString();

            // A fix for Chinese (Traditional)
            if (currentCultureName.StartsWith("zh"))
            {
                // The Java locale string uses an underscore ("zh_TW"), unlike the .NET name it is
                // mapped to.
                if (fullName == "zh_TW")
                {
                    currentCultureName = "zh-TW";
                }
                else
                {
                    // Every other Chinese locale, such as zh_HK or zh_SG, is treated as
                    // Simplified.
                    currentCultureName = "zh-CN";
                }
            }

            // Handle error where a culture code, such as no, maps to a supported culture,
            // and then cannot be found.
            try
            {
                // Throws for names .NET does not know, which the catch below turns into English.
                newCulture = CultureInfo.GetCultureInfo(currentCultureName);
            }
            catch (Exception)
            {
                newCulture = CultureInfo.GetCultureInfo("en");
            }

            // Handle case where there is no matching resource set, so exception is not thrown.
            // If we don't find a supported culture that we want, fall back to English.
            List<CultureInfo> supportedCultures = GetSupportedCultures();
            bool found = false;

            // Matches by culture equality, so "pt" does not match a device culture like "pt-BR".
            // "zh-TW" stays only if GetSupportedCultures returned it.
            foreach ( CultureInfo loopCulture in supportedCultures )
            {
                if ( loopCulture.Equals( newCulture ) )
                {
                    // We found this culture in our list of supported cultures. It will be
                    // chosen as the current UI culture.
                    found = true;
                    break;
                }
            }
            if (!found)
                newCulture = CultureInfo.GetCultureInfo("en");
                   
            return newCulture;
        }

        /// <summary>
        /// Gives the full culture name for the game, e.g. "en" or "zh-CN". The "en-US" start value
        /// is always overwritten by one of the branches.
        /// </summary>
        public static string GetGameCultureName()
        {
            string cultureName = "en-US";

            string currentSetting = PlatformSupport.Settings.ReadSetting<string>("language", "auto");
            if ( currentSetting == "auto" )
            {
                // Use current device language setting
                CultureInfo ci = GetCurrentUICulture();
                cultureName = ci.Name;
            }
            else
            {
                // A saved value that is not a valid culture name makes this constructor throw.
                // There is no English fallback on this path.
                CultureInfo ci = new CultureInfo(currentSetting);
                cultureName = ci.Name;
            }

            return cultureName;
        }

        /// <summary>
        /// Returns "auto" when nothing is chosen, otherwise a two-letter code. For example, a saved
        /// "zh-CN" comes back as "zh".
        /// </summary>
        public static string GetSavedCultureISOName()
        {
            string cultureName = "auto";

            string currentSetting = PlatformSupport.Settings.ReadSetting<string>("language", "auto");
            if ( currentSetting != "auto" )
            {
                CultureInfo ci = new CultureInfo(currentSetting);
                cultureName = ci.TwoLetterISOLanguageName;
            }

            return cultureName;
        }

        public static string GetSavedCultureNativeName()
        {
            string currentSetting = PlatformSupport.Settings.ReadSetting<string>("language", "auto");
            return GetCultureNativeName(currentSetting);
        }

        /// <summary>
        /// Keys are exact strings, so "zh-CN" matches but "zh" or "zh-cn" does not. Any unknown or
        /// missing name shows as the "Automatic" label.
        /// </summary>
        public static string GetCultureNativeName(string cultureName)
        {
            Dictionary<string, string> nameLUT = new Dictionary<string, string>();
            nameLUT.Add("auto", Localization.String_Automatic);
            nameLUT.Add("cs", Localization.String_Czech);
            nameLUT.Add("de", Localization.String_German);
            nameLUT.Add("el", Localization.String_Greek);
            nameLUT.Add("en", Localization.String_English);
            nameLUT.Add("es", Localization.String_Spanish);
            nameLUT.Add("fi", Localization.String_Finnish);
            nameLUT.Add("fr", Localization.String_French);
            nameLUT.Add("it", Localization.String_Italian);
            nameLUT.Add("lt", Localization.String_Lithuanian);
            nameLUT.Add("nl", Localization.String_Dutch);
            nameLUT.Add("pt", Localization.String_Portuguese);
            nameLUT.Add("ru", Localization.String_Russian);
            nameLUT.Add("sr", Localization.String_Serbian);
            nameLUT.Add("sv", Localization.String_Swedish);
            nameLUT.Add("tr", Localization.String_Turkish);
            nameLUT.Add("zh-CN", Localization.String_Chinese);

            string result = Localization.String_Automatic;
            if (!nameLUT.TryGetValue(cultureName, out result))
                result = Localization.String_Automatic;
            return result;
        }

        /// <summary>
        /// Sets the culture the Localization strings are read in. It must run before strings are
        /// fetched, or they keep the previous culture.
        /// </summary>
        public static void ApplyLanguageSetting()
        {
            string currentSetting = PlatformSupport.Settings.ReadSetting<string>("language", "auto");
            if (currentSetting == "auto")
            {
                // Use current device language setting
                CultureInfo ci = LocalizationUtils.GetCurrentUICulture();
                Localization.Culture = ci;
            }
            else
            {
                Localization.Culture = new CultureInfo(currentSetting);
            }
        }

        private static string FormatLanguage(string language)
        {
            // Xamarin chose to use underscores instead of dashes in languages.
            string result = language;
            result = result.Replace('_', '-');

            // Additionally, Xamarin chose to use "Hant" and "Hans" to differentiate between
            // TW and CN Chinese.  We need those to be "TW" and "CN" instead.
            result = result.Replace("Hant", "TW");
            result = result.Replace("Hans", "CN");

            return result;
        }
    }
}

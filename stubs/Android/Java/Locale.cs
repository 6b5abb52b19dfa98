// Stands in for Java's java.util.Locale (Mono.Android): a language and a country, named from a .NET culture.
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        internal Locale (CultureInfo culture)
        {
            Language = culture.TwoLetterISOLanguageName == "iv" ? "" : culture.TwoLetterISOLanguageName;
            // The region of a specific culture ("zh-TW" -> "TW").
            string name = culture.Name;
            int dash = name.LastIndexOf ('-');
            Country = dash > 0 && name.Length - dash == 3 ? name.Substring (dash + 1) : "";
        }

        public string Language { get; private set; }

        string Country { get; set; }

        /// <summary>language_COUNTRY, as Java writes it ("en_US", "zh_TW", "fr").</summary>
        public override string ToString ()
        {
            return Country.Length == 0 ? Language : Language + "_" + Country;
        }
    }
}

/*
 * Registers one Java package prefix with the runtime type manager, together with a lookup function
 * that turns a Java class name from that package into a .NET Type. The lookup builds the package's
 * name-to-type table on first use.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {
		static string[] package_com_unity3d_ads_android_data_mappings;

		public static void RegisterPackages ()
		{
			string[] mappings = new string[]{"com/unity3d/ads/android/data"};
			TypeManager.RegisterPackages (mappings, new Converter<string, Type>[] {
				new Converter<string, Type> (lookup_com_unity3d_ads_android_data_package),
			});
		}

	static Type Lookup (string[] mappings, string javaType)
	{
		string type = TypeManager.LookupTypeMapping (mappings, javaType);
		// When the table has no entry for the Java name, null comes back and Type.GetType is never
		// called.
		if (type == null) {
			return null;
		}
		return Type.GetType (type);
	}

	static Type lookup_com_unity3d_ads_android_data_package (string klass)
	{
			// The table stays null until a class from this package is first looked up.
			if (package_com_unity3d_ads_android_data_mappings == null) {
				package_com_unity3d_ads_android_data_mappings = new string[]{
						"com/unity3d/ads/android/data/UnityAdsAdvertisingId$GoogleAdvertisingInfo$GoogleAdvertisingInfoBinder:Com.Unity3d.Ads.Android.Data.UnityAdsAdvertisingId/GoogleAdvertisingInfoGoogleAdvertisingInfoBinder"
				};
			}
			return Lookup (package_com_unity3d_ads_android_data_mappings, klass);
		}

	}
}

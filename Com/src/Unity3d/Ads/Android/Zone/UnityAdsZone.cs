using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Zone
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZone']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/zone/UnityAdsZone", DoNotGenerateAcw=true)]
	public class UnityAdsZone : global::Java.Lang.Object
	{
		/// <summary>
		/// Base of UnityAdsIncentivizedZone and what UnityAdsZoneManager hands out; no member of its own is bound.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/zone/UnityAdsZone", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsZone); }
		}

		protected UnityAdsZone (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

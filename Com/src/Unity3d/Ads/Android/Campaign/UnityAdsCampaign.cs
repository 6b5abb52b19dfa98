using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Campaign
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.campaign']/class[@name='UnityAdsCampaign']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/campaign/UnityAdsCampaign", DoNotGenerateAcw=true)]
	public class UnityAdsCampaign : global::Java.Lang.Object
	{
		/// <summary>
		/// The campaign is only passed to the downloader and the instrumentation calls and kept in UnityAdsProperties; no member of its own is bound.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/campaign/UnityAdsCampaign", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsCampaign); }
		}

		protected UnityAdsCampaign (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

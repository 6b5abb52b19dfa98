using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Campaign
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.campaign']/class[@name='UnityAdsCampaignHandler']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/campaign/UnityAdsCampaignHandler", DoNotGenerateAcw=true)]
	public class UnityAdsCampaignHandler : global::Java.Lang.Object
	{
		/// <summary>
		/// The campaign handler is only passed to the cache and campaign listeners; no member of its own is bound.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/campaign/UnityAdsCampaignHandler", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsCampaignHandler); }
		}

		protected UnityAdsCampaignHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

/*
 * Lets a Java reward-item manager object be held as a typed .NET wrapper.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Item
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.item']/class[@name='UnityAdsRewardItemManager']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/item/UnityAdsRewardItemManager", DoNotGenerateAcw=true)]
	public class UnityAdsRewardItemManager : global::Java.Lang.Object
	{
		/// <summary>
		/// Returned by UnityAdsIncentivizedZone.ItemManager; no member of its own is bound.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle on the first read and returns the cached handle
		/// afterwards.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/item/UnityAdsRewardItemManager", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsRewardItemManager); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether the wrapper takes that reference
		/// over.
		/// </summary>
		protected UnityAdsRewardItemManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

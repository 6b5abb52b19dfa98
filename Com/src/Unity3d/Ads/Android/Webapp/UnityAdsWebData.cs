/*
 * Wraps two Java classes, an outer class and a class nested in it, so references to their objects
 * can be held as typed .NET objects. Each class keeps its own static class handle.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Webapp
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsWebData']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/webapp/UnityAdsWebData", DoNotGenerateAcw=true)]
	public class UnityAdsWebData : global::Java.Lang.Object
	{
		// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsWebData.UnityAdsVideoPosition']"
		[global::Android.Runtime.Register ("com/unity3d/ads/android/webapp/UnityAdsWebData$UnityAdsVideoPosition", DoNotGenerateAcw=true)]
		public sealed class UnityAdsVideoPosition : global::Java.Lang.Object {

			/// <summary>
			/// The video position is only passed to IUnityAdsVideoPlayerListener.OnEventPositionReached;
			/// no member of its own is bound.
			/// </summary>
			internal static IntPtr java_class_handle;
			/// <summary>
			/// The nested class is named with $, the JVM's form for a nested class name.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/unity3d/ads/android/webapp/UnityAdsWebData$UnityAdsVideoPosition", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (UnityAdsVideoPosition); }
			}

			/// <summary>
			/// Internal, so only this assembly wraps position references; the outer class's
			/// constructor is protected instead.
			/// </summary>
			internal UnityAdsVideoPosition (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <summary>
		/// Distinct from the nested class's handle of the same name; each caches the lookup for its
		/// own Java class.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/webapp/UnityAdsWebData", ref java_class_handle);
			}
		}

		/// <summary>
		/// The threshold class and type mark which level of the hierarchy this wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsWebData); }
		}

		protected UnityAdsWebData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

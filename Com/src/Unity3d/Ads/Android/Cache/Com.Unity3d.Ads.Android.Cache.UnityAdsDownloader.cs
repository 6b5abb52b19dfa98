/*
 * Lets C# code reach a Java download class through JNI: it can create instances and call the
 * static methods addDownload, addListener, removeListener, clearData and stopAllDownloads. The
 * class_ref property looks up the Java class and caches its handle, and every member uses that
 * handle. Each static wrapper looks up its JNI method ID on first use and stores it in its own
 * static field. Object arguments become local JNI references, go to Java in a one-element argument
 * array, and are deleted in a finally block after the call.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Cache
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.cache']/class[@name='UnityAdsDownloader']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/cache/UnityAdsDownloader", DoNotGenerateAcw=true)]
	public class UnityAdsDownloader : global::Java.Lang.Object
	{
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// Passing java_class_handle by ref lets FindClass store the handle there, so later
				// reads of class_ref reuse it instead of searching again.
				return JNIEnv.FindClass ("com/unity3d/ads/android/cache/UnityAdsDownloader", ref java_class_handle);
			}
		}

		/// <summary>
		/// The base Java.Lang.Object uses these two overrides to know which Java class and which
		/// .NET type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsDownloader); }
		}


		/// <summary>
		/// Wraps a Java reference that already exists; transfer says whether this wrapper takes
		/// ownership of that reference.
		/// </summary>
		protected UnityAdsDownloader (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public UnityAdsDownloader ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the base constructor already bound a Java object, so no
			// second instance is created.
			if (Handle != IntPtr.Zero)
				return;
	
			try {
				// For a C# subclass, the instance is created from the subclass type so that its
				// own Java peer class is built, not the base Java class.
				if (GetType () != typeof (UnityAdsDownloader)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}
				// The constructor ID is cached after the first lookup, so only the first instance
				// pays for GetMethodID.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_addDownload_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_;
		[global::Android.Runtime.Register ("addDownload", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;)V", "")]
		public static unsafe void AddDownload (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaign p0)
		{
			if (id_addDownload_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_ == IntPtr.Zero)
				id_addDownload_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_ = JNIEnv.GetStaticMethodID (class_ref, "addDownload", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;)V");
			// The local reference made here is deleted in the finally block even if the Java call
			// throws, so repeated calls don't pile up local references.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				// One stack slot is enough because the Java method takes exactly one object
				// argument.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod  (class_ref, id_addDownload_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_addListener_Lcom_unity3d_ads_android_cache_IUnityAdsDownloadListener_;
		[global::Android.Runtime.Register ("addListener", "(Lcom/unity3d/ads/android/cache/IUnityAdsDownloadListener;)V", "")]
		public static unsafe void AddListener (IUnityAdsDownloadListener p0)
		{
			if (id_addListener_Lcom_unity3d_ads_android_cache_IUnityAdsDownloadListener_ == IntPtr.Zero)
				id_addListener_Lcom_unity3d_ads_android_cache_IUnityAdsDownloadListener_ = JNIEnv.GetStaticMethodID (class_ref, "addListener", "(Lcom/unity3d/ads/android/cache/IUnityAdsDownloadListener;)V");
			// Same marshalling pattern as AddDownload: the listener wrapper is passed to Java as a
			// local reference and released afterwards.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod  (class_ref, id_addListener_Lcom_unity3d_ads_android_cache_IUnityAdsDownloadListener_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_clearData;
		[global::Android.Runtime.Register ("clearData", "()V", "")]
		public static unsafe void ClearData ()
		{
			// Takes no arguments, so the call needs no marshalling and no cleanup.
			if (id_clearData == IntPtr.Zero)
				id_clearData = JNIEnv.GetStaticMethodID (class_ref, "clearData", "()V");
			JNIEnv.CallStaticVoidMethod  (class_ref, id_clearData);
		}

		static IntPtr id_removeListener_Lcom_unity3d_ads_android_cache_IUnityAdsDownloadListener_;
		[global::Android.Runtime.Register ("removeListener", "(Lcom/unity3d/ads/android/cache/IUnityAdsDownloadListener;)V", "")]
		public static unsafe void RemoveListener (IUnityAdsDownloadListener p0)
		{
			if (id_removeListener_Lcom_unity3d_ads_android_cache_IUnityAdsDownloadListener_ == IntPtr.Zero)
				id_removeListener_Lcom_unity3d_ads_android_cache_IUnityAdsDownloadListener_ = JNIEnv.GetStaticMethodID (class_ref, "removeListener", "(Lcom/unity3d/ads/android/cache/IUnityAdsDownloadListener;)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod  (class_ref, id_removeListener_Lcom_unity3d_ads_android_cache_IUnityAdsDownloadListener_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_stopAllDownloads;
		[global::Android.Runtime.Register ("stopAllDownloads", "()V", "")]
		public static unsafe void StopAllDownloads ()
		{
			if (id_stopAllDownloads == IntPtr.Zero)
				id_stopAllDownloads = JNIEnv.GetStaticMethodID (class_ref, "stopAllDownloads", "()V");
			JNIEnv.CallStaticVoidMethod  (class_ref, id_stopAllDownloads);
		}

		/// <summary>
		/// Returns a new listener implementor with this instance as its sender.
		/// </summary>
		IUnityAdsDownloadListenerImplementor __CreateIUnityAdsDownloadListenerImplementor () {
			return new IUnityAdsDownloadListenerImplementor (this);
		}
	}
}

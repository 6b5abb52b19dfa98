/*
 * Binds a Java listener interface with two callbacks, so that managed code can implement both of
 * them. Each callback receives one Java String as a C# string.
 */
using System;

using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Cache {
	/// <summary>
	/// <para>Interface to listen to asset donwloads.</para>
	/// </summary>
	/// <remarks>
	///  <para>Interface to listen to asset donwloads.</para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/unity3d/ads/android/cache/IUnityAdsDownloadListener", "", "Com.Unity3d.Ads.Android.Cache.IUnityAdsDownloadListenerInvoker")]
	public interface IUnityAdsDownloadListener : global::Android.Runtime.IJavaObject, IDisposable {

		/// <summary>
		/// Both callbacks share the JNI signature (Ljava/lang/String;)V: one String in, void out.
		/// The handler named after the colon is found on the invoker type in the UnityAdsBinding
		/// assembly.
		/// </summary>
		[Register ("onFileDownloadCancelled", "(Ljava/lang/String;)V", "GetOnFileDownloadCancelled_Ljava_lang_String_Handler:Com.Unity3d.Ads.Android.Cache.IUnityAdsDownloadListenerInvoker, UnityAdsBinding")]
		void OnFileDownloadCancelled (string p0);

		[Register ("onFileDownloadCompleted", "(Ljava/lang/String;)V", "GetOnFileDownloadCompleted_Ljava_lang_String_Handler:Com.Unity3d.Ads.Android.Cache.IUnityAdsDownloadListenerInvoker, UnityAdsBinding")]
		void OnFileDownloadCompleted (string p0);
	}
}
